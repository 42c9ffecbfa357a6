/*
 * Request contract holding only the customer identifier for a debit card summary call.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard
{
    [DataContract]
    public class DebitCardSummaryRequsetDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
    }
}
