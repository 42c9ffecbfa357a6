/*
 * A data-contract pair of error code and error description.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.Entity
{
    [DataContract]
    public class Error
    {
        [DataMember]
        public string ErrorCode { get; set; }

        [DataMember]
        public string ErrorDescription { get; set; }
    }
}
