/*
 * Declares four single-letter status codes, P, Y, N and T, numbered 0 to 3.
 */
namespace FENVIVIA.EAI.WELBELOR.Entity.CustomerProduct.Cards
{
    public enum CCSAFStatus
    {
        P = 0,
        Y = 1,
        N = 2,
        T = 3
    }
}
