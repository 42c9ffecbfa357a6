/*
 * Returns a customer-level summary, with CIF, language, name and market segment fields at the top
 * and one AccountDetail entry per account underneath. AccountDetail, declared in this file, is the
 * element type of the Accounts array.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountSummaryResponseDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string CustomerLanguage { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string OnlineOfflineIndicator { get; set; }
        [DataMember]
        public string MarketSegment { get; set; }
        [DataMember]
        public string MarketSegmentName { get; set; }
        /// <summary>
        /// Under XmlSerializer each entry becomes an Account element; after deserialization the
        /// array can be null if no element arrived, so check it before looping.
        /// </summary>
        [DataMember]
        [XmlArrayItem(ElementName = "Account")]
        public AccountDetail[] Accounts { get; set; }
    }

    /// <summary>
    /// One account row in the summary; like the reply itself, every value, including the balance
    /// fields and ODFacility, is held as text.
    /// </summary>
    [DataContract]
    public class AccountDetail
    {
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string AccountTypeDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrenyName { get; set; }
        [DataMember]
        public string AccountStatus { get; set; }
        [DataMember]
        public string ActualBalance { get; set; }
        [DataMember]
        public string AvailableBalance { get; set; }
        [DataMember]
        public string BlockedAmount { get; set; }
        [DataMember]
        public string ODFacility { get; set; }
        [DataMember]
        public string UnclearedChequeAmount { get; set; }
        [DataMember]
        public string AccuredIntrest { get; set; }
        [DataMember]
        public string PaymentFrequency { get; set; }
    }
}
