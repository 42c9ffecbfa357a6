/*
 * Carries one bill payment as settable string properties, with no parsing, validation or defaults,
 * so every property starts null.
 */
namespace FENVIVIA.EAI.WELBELOR.Entity.MW.CardSAF
{
    public class BillPayment
    {
        public string CIFNumber { get; set; }
        public string FromAccount { get; set; }
        public string FromCurrency { get; set; }
        public string ToAccount { get; set; }
        /// <summary>
        /// Amounts are kept as text, so any numeric format or empty value passes through unchanged.
        /// </summary>
        public string FromAmount { get; set; }
        public string ToAmount { get; set; }
        public string TransferAmount { get; set; }
        public string Charges { get; set; }
        public string UtilityService { get; set; }
        public string UtilityNumber { get; set; }
        public string Description { get; set; }
    }
}
