/*
 * Asks to change a customer's TPIN, passing the new value in the NewEncryptedTPIN field.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    [DataContract]
    public class ChangeTPINRequestDTO
    {
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string NewEncryptedTPIN { get; set; }
    }
}
