/*
 * Enumerates the values of CustAcctBenfType; LOCAL is the only one defined.
 */
namespace FENVIVIA.EAI.Entity
{
    public enum CustAcctBenfType
    {
        LOCAL
    }
}
