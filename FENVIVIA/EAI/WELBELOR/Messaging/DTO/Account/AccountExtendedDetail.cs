/*
 * Declares a data contract for one account's extended details, made of string properties plus an
 * array of message texts. Neither class has logic: DataContractSerializer and XmlSerializer both
 * read and write the public members directly. The member names and types therefore are the wire
 * format, and renaming or retyping one changes what the other side sees.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    /// <summary>
    /// Data contract for the extended account record. Balances, limits and dates are all strings
    /// and travel in whatever format the sender used.
    /// </summary>
    [DataContract]
    public class AccountExtendedDetail
    {
        /// <summary>
        /// No DataMember here sets Name, Order or IsRequired. DataContractSerializer therefore uses
        /// each property name as the element name and writes members alphabetically rather than in
        /// declaration order. A member missing from incoming XML is left null without error.
        /// </summary>
        [DataMember]
        public string AccountLanguage { get; set; }
        /// <summary>
        /// Kept as a string, so leading zeros in an account number survive a round trip. The same
        /// holds for CIFNumber, HomeBranchNumber and the other code-like values.
        /// </summary>
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string HomeBranchNumber { get; set; }
        [DataMember]
        public string HomeBranchName { get; set; }   
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string AccountTypeCode { get; set; }
        [DataMember]
        public string AccountInterestCategory { get; set; }   
        [DataMember]
        public string AccountTypeDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencyName { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string AccountStatus { get; set; }
        [DataMember]
        public string RelManagerName { get; set; }
        [DataMember]
        public string MarketSegment { get; set; }
        [DataMember]
        public string MarketSegmentName { get; set; }
        [DataMember]
        public string AccruedInterest { get; set; }
        [DataMember]
        public string ODInterest { get; set; }
        /// <summary>
        /// Amounts are text, so callers must parse them before arithmetic. Compared as strings,
        /// "900" sorts after "1000".
        /// </summary>
        [DataMember]
        public string ActualBalance { get; set; }
        [DataMember]
        public string ODLimit { get; set; }
        [DataMember]
        public string AvailableBalance { get; set; }
        [DataMember]
        public string UnclearedChequeAmount { get; set; }
        [DataMember]
        public string BlockedAmount { get; set; }
        [DataMember]
        public string ODExpiryDate { get; set; }
        [DataMember]
        public string LastFinTranDate { get; set; }
        /// <summary>
        /// InterestFrom and InterestTo are separate strings, and nothing here checks that the start
        /// precedes the end.
        /// </summary>
        [DataMember]
        public string InterestFrom { get; set; }
        [DataMember]
        public string InterestTo { get; set; }
        [DataMember]
        public string MaturityDate { get; set; }
        [DataMember]
        public string ValueDate { get; set; }
        [DataMember]
        public string LastStmtDate { get; set; }
        [DataMember]
        public string StatementCycle { get; set; }
        [DataMember]
        public string AddressLine1 { get; set; }
        [DataMember]
        public string AddressLine2 { get; set; }
        [DataMember]
        public string AddressLine3 { get; set; }
        [DataMember]
        public string AddressLine4 { get; set; }
        [DataMember]
        public string TelOffice { get; set; }
        [DataMember]
        public string TelResidence { get; set; }
        [DataMember]
        public string TelMobile { get; set; }
        [DataMember]
        public string EmailId { get; set; }
        [DataMember]
        public string CivilId { get; set; }
        [DataMember]
        public string CommRegNumber { get; set; }
        [DataMember]
        public string RetailCorporateFlag { get; set; }
        [DataMember]
        public string OnlineOfflineIndicator { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Faxnumber { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public string DateAccountOpened { get; set; }
        [DataMember]
        public string StatementFrequency { get; set; }
        /// <summary>
        /// IBAN, CivilId and CommRegNumber are neither validated nor normalised here, so spacing
        /// and letter case pass through as received.
        /// </summary>
        [DataMember]
        public string IBAN { get; set; }
        [DataMember]
        public string CivilIDExpiryDate { get; set; }
        /// <summary>
        /// IsSpecialNeed is a string, not a bool, so any text deserializes without error and each
        /// caller decides how to read it.
        /// </summary>
        [DataMember]
        public string IsSpecialNeed { get; set; }
        [DataMember]
        public string DisablityType { get; set; }
        [DataMember]
        public string DisablitySeverity { get; set; }
        /// <summary>
        /// With no Order set, a new member added after Gender still lands in its alphabetical place
        /// in DataContractSerializer output. XmlSerializer ignores DataMember and serializes every
        /// public read/write property and public field.
        /// </summary>
        [DataMember]
        public string Gender { get; set; }
        /// <summary>
        /// XmlArrayItem affects only XmlSerializer, which names each array entry
        /// "ExceptionMessage". DataContractSerializer ignores this attribute and uses its own item
        /// naming.
        /// </summary>
        [DataMember]
        [XmlArrayItem(ElementName = "ExceptionMessage")]
        public ExceptionMessage[] ExceptionMessages { get; set; }
    }

    /// <summary>
    /// Carries a single message text inside ExceptionMessages.
    /// </summary>
    [DataContract]
    public class ExceptionMessage
    {
        /// <summary>
        /// A public field: XmlSerializer writes it as it is, DataContractSerializer through its
        /// DataMember attribute.
        /// </summary>
        [DataMember]
        public string Message;
    }
}
