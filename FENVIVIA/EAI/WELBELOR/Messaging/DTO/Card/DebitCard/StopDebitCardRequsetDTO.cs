/*
 * Asks to stop a debit card, identified by card number and account number, with a reason code
 * passed as text.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard
{
    [DataContract]
    public class StopDebitCardRequsetDTO
    {
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string ReasonCode { get; set; }
    }
}
