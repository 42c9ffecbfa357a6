/*
 * Requests a transfer between two accounts, with currency and amount on each side, a separate
 * transfer amount and charges, the market segment code and a description. Every value is a string,
 * so nothing here checks formats or reconciles amounts across currencies.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class FundsTransferRequestDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string FromAccount { get; set; }
        [DataMember]
        public string FromCurrency { get; set; }

        [DataMember]
        public string ToAccount { get; set; }

        [DataMember]
        public string FromAmount { get; set; }
        [DataMember]
        public string ToCurrency { get; set; }
        [DataMember]
        public string ToAmount { get; set; }


        [DataMember]
        public string TransferAmount { get; set; }
        [DataMember]
          public string Charges { get; set; }
        [DataMember]
        public string MarketSegmentCode { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
