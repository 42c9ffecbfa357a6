/*
 * Status values written by name into is_processed: P, Y, N, T and PROCESSING_FAIL.
 */
namespace FENVIVIA.EAI.WELBELOR.Entity.MW.CardSAF
{
    public enum eCCSAFStatus{
        P = 0,
        Y = 1,
        N = 2,
        T = 3,
        PROCESSING_FAIL = 4
    }
}
