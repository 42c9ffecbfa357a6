/*
 * Request to check a customer's TPIN, sending the customer ID and the EncryptedTPIN value.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    [DataContract]
    public class TPINAuthenticationRequest
    {
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string EncryptedTPIN { get; set; }
    }
}
