/*
 * Enumerates the values of CustAcctBenfStatus; ACTIVE is the only one defined.
 */
namespace FENVIVIA.EAI.Entity
{
    public enum CustAcctBenfStatus
    {
        ACTIVE
    }
}
