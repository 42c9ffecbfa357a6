/*
 * Requests a bill payment from a customer account, naming the utility service and utility number.
 * It carries source and target amounts, a transfer amount and charges as separate strings; this
 * class neither computes them nor checks them against each other, so the sender must keep them
 * consistent.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class BillPaymentRequestDTO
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
        public string ToAmount { get; set; }

        [DataMember]
        public string TransferAmount { get; set; }

        [DataMember]
        public string Charges { get; set; }

        [DataMember]
        public string UtilityService { get; set; }
        [DataMember]
        public string UtilityNumber { get; set; }
        [DataMember]
        public string Description { get; set; }

    }
}
