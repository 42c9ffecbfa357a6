/*
 * Returns a customer's TPIN status both as a code and as text, together with the customer ID.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    [DataContract]
    public class GetTPINStatusResponseDTO
    {
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string TPINStatusCode { get; set; }
        [DataMember]
        public string TPINStatus { get; set; }
    }
}
