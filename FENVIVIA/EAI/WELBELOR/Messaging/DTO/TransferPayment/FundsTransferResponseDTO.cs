/*
 * Reply to a funds transfer with the source and target amounts, charges and an account balance,
 * the same shape as BillPaymentResponseDTO.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class FundsTransferResponseDTO
    {
        [DataMember]
        public string FromAmount { get; set; }
        [DataMember]
        public string ToAmount { get; set; }
      
        [DataMember]
        public string Charges { get; set; }
        [DataMember]
        public string AccountBalance { get; set; }
    }
}
