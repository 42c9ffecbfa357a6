/*
 * Declares CustomerLimitProfile as a data contract with no members, so it serializes empty.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.Entity.Limit
{
    [DataContract]
    public class CustomerLimitProfile
    {
    }
}
