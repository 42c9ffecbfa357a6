/*
 * Validation reply for a bill payment, returning the target account, both amounts, KDEquivalent,
 * charges, the transfer rate and a description, all as strings.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class ValidateBillsPaymentResponseDTO
    {
        [DataMember]
        public string ToAccount { get; set; }
        [DataMember]
        public string FromAmount { get; set; }
        [DataMember]
        public string ToAmount { get; set; }
        [DataMember]
        public string KDEquivalent { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Charges { get; set; }
        [DataMember]
        public string TransferRate { get; set; }
    }
}
