/*
 * Holds a customer's profile: identity, English and Arabic names, branch, segment, address lines,
 * phone numbers, identification data and demographic fields, plus an array of exception messages.
 * Every member is a string, including dates such as CivilIDExpiryDate, so no format is checked
 * here. The exception messages travel in the same object as the profile values, so one response
 * can carry both.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer
{
    [DataContract]
    public class CustomerDetail
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string CustomerNameEnglish { get; set; }
        [DataMember]
        public string CustomerNameArabic { get; set; }
        [DataMember]
        public string HomeBranchNumber { get; set; }
        [DataMember]
        public string HomeBranchName { get; set; }
        [DataMember]
        public string MarketSegment { get; set; }
        [DataMember]
        public string MarketSegmentName { get; set; }
        [DataMember]
        public string CustomerLanguage { get; set; }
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
        public string RelManagerName { get; set; }
        [DataMember]
        public string RetailCorporateFlag { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Faxnumber { get; set; }
        [DataMember]
        public string CivilIDExpiryDate { get; set; }
        /// <summary>
        /// Member names are the wire names, so renaming IsSpecialNeed, DisablityType or
        /// DisablitySeverity changes the elements that clients see.
        /// </summary>
        [DataMember]
        public string IsSpecialNeed { get; set; }
        [DataMember]
        public string DisablityType { get; set; }
        [DataMember]
        public string DisablitySeverity { get; set; }
        [DataMember]
        public string Gender { get; set; }
        /// <summary>
        /// XmlSerializer writes each entry as an ExceptionMessage element. DataContractSerializer
        /// ignores that attribute and uses the item type's contract name, CustomerExceptionMessage.
        /// </summary>
        [DataMember]
        [XmlArrayItemAttribute(ElementName = "ExceptionMessage")]
        public CustomerExceptionMessage[] ExceptionMessages { get; set; }
    }

    [DataContract]
    public class CustomerExceptionMessage
    {
        /// <summary>
        /// Message is a public field rather than a property. Both serializers still include it:
        /// DataContractSerializer because of [DataMember], and XmlSerializer because the field is
        /// public.
        /// </summary>
        [DataMember]
        public string Message;
    }
}
