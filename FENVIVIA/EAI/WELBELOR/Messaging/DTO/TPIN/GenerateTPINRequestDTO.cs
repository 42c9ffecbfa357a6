/*
 * Asks to generate a TPIN for a customer, giving the customer ID, the card number and an encrypted
 * PIN.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    [DataContract]
    public class GenerateTPINRequestDTO
    {
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string EncryptedPIN { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
    }
}
