/*
 * Carries a statement reply: account header fields, an Arabic name and four Arabic address lines,
 * and the list of transactions. Balances and codes are text, as in the other account replies.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountStatementResponseDTO
    {
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string AccountTypeCode { get; set; }
        [DataMember]
        public string AccountCurrCode { get; set; }
        [DataMember]
        public string AccountInterestCategory { get; set; }
        [DataMember]
        public string AccountTypeDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrenyName { get; set; }
        [DataMember]
        public string AvailableBalance { get; set; }
        [DataMember]
        public string UnclearedChequeAmount { get; set; }
        [DataMember]
        public string ActualBalance { get; set; }
        /// <summary>
        /// Stored apart from AccountName; nothing in this class fills one from the other.
        /// </summary>
        [DataMember]
        public string ArabicName { get; set; }     
        [DataMember]
        public string ArabicAddress1 { get; set; }
        [DataMember]
        public string ArabicAddress2 { get; set; }
        [DataMember]
        public string ArabicAddress3 { get; set; }
        [DataMember]
        public string ArabicAddress4 { get; set; }

        /// <summary>
        /// XmlArrayItem only affects XmlSerializer, which writes each array entry as a Transaction
        /// element; a data contract serializer ignores this attribute and uses its own item names.
        /// </summary>
        [DataMember]
        [XmlArrayItem(ElementName = "Transaction")]
        public StatementTransaction[] Transactions { get; set; }
    }
}
