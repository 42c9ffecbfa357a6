/*
 * Validation reply for a transfer, returning the CIF number, both amounts, KDEquivalent, charges,
 * transfer rate, total amount and a description as text. TotalAmount is taken as given and not
 * summed here.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class ValidateFundsTransferResponseDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string FromAmount { get; set; }
        [DataMember]
        public string ToAmount { get; set; }
        [DataMember]
        public string KDEquivalent { get; set; }
        [DataMember]
        public string Description { get; set;  }
        [DataMember]
        public string Charges { get; set; }
        [DataMember]
        public string TransferRate { get; set; }
        [DataMember]
        public string TotalAmount { get; set; }

    }
}
