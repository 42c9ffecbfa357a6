/*
 * Asks to validate a bill payment, identifying the biller and bill reference along with the source
 * account, its type and currency, the transfer amount and the market segment code. All fields are
 * text.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class ValidateBillsPaymentRequestDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string FromAccount { get; set; }
        [DataMember]
        public string FromAcctType { get; set; }
        [DataMember]
        public string FromCurrency { get; set; }
        [DataMember]
        public string BillerID { get; set; }
        [DataMember]
        public string BillReference { get; set; }
        [DataMember]
        public string TransferAmount { get; set; }
        [DataMember]
        public string MarketSegmentCode { get; set; }
    }
}
