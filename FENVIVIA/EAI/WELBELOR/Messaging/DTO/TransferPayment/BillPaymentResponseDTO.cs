/*
 * Reply to a bill payment giving the source and target amounts, the charges and an account
 * balance, all as text.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class BillPaymentResponseDTO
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
