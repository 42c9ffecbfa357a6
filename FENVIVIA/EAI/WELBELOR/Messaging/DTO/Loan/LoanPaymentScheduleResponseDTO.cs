/*
 * Request and response for a loan payment schedule. The request names a contract reference, and
 * the response echoes it with an array of PaymentRecord rows, each holding the due and paid dates
 * and amounts for one component as strings.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Loan
{
    [DataContract]
    public class LoanPaymentScheduleRequsetDTO
    {
        [DataMember]
        public string ContractReferenceNumber { get; set; }
    }

    [DataContract]
    public class LoanPaymentScheduleResponseDTO
    {
        [DataMember]
        public string ContractReferenceNumber { get; set; }
        /// <summary>
        /// XmlSerializer names each entry Payment; DataContractSerializer ignores this attribute
        /// and uses PaymentRecord.
        /// </summary>
        [DataMember]
        [XmlArrayItemAttribute(ElementName = "Payment")]
        public PaymentRecord[] PaymentSchedule { get; set; }

    }


    [DataContract]
    public class PaymentRecord
    {
        [DataMember]
        public string DueDate { get; set; }
        [DataMember]
        public string DueAmount { get; set; }
        [DataMember]
        public string Component { get; set; }
        [DataMember]
        public string PaidDate { get; set; }
        [DataMember]
        public string PaidAmount { get; set; }
    }
}
