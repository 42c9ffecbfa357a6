/*
 * Lists debit cards: the reply holds a DebitCardDetail array, written as CardDetail elements under
 * XmlSerializer, and each entry gives a card number, its status and the linked account number.
 */
using FENVIVIA.EAI.Entity;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard
{
    [DataContract]
    public class DebitCardSummaryResponseDTO
    {
        [DataMember]
        [XmlArrayItem(ElementName = "CardDetail")]
        public DebitCardDetail[] Cards { get; set; }
    }

    [DataContract]
    public class DebitCardDetail
    {
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string CardStatus { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
