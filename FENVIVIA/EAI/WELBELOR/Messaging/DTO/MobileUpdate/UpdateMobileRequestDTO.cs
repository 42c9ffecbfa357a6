/*
 * Asks to set a customer's mobile number, giving the number, its operator and the customer ID.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileUpdate
{
    [DataContract]
    public class UpdateMobileRequestDTO
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public string CustomerID { get; set; }
    }
}
