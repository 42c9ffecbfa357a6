/*
 * Request and response for a loan summary: the request carries an account number and the response
 * lists LoanDetail rows. Each row holds amounts, instalment counts, rates and dates as strings, so
 * counts such as NoofInstallmentsRePaid are not checked against NoofInstallments here.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Loan
{
    [DataContract]
    public class LoanSummaryRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }

    [DataContract]
    public class LoanSummaryResponseDTO
    {
        /// <summary>
        /// Only XmlSerializer writes entries as Loan elements; DataContractSerializer names them
        /// LoanDetail.
        /// </summary>
        [DataMember]
        [XmlArrayItemAttribute(ElementName = "Loan")]
        public LoanDetail[] Loans { get; set; }
    }

    [DataContract]
    public class LoanDetail
    {
        [DataMember]
        public string ContractReferenceNumber { get; set; }
        [DataMember]
        public string Amount { get; set; }
        [DataMember]
        public string OutstandingAmount { get; set; }
        [DataMember]
        public string PastDueAmount { get; set; }
        [DataMember]
        public string NoofInstallments { get; set; }
        [DataMember]
        public string NoofInstallmentsRePaid { get; set; }
        [DataMember]
        public string NoofInstallmentsPastDue { get; set; }
        [DataMember]
        public string GrantedatInterestRate { get; set; }
        [DataMember]
        public string ValueDate { get; set; }
        [DataMember]
        public string MaturityDate { get; set; }

        /// <summary>
        /// The next-instalment and interest figures sit in separate groups in the source, but
        /// DataContractSerializer writes all members alphabetically. So NextInstallmentAmount
        /// follows MaturityDate and comes before NoofInstallments, and LoanSubType comes before
        /// LoanType.
        /// </summary>
        [DataMember]
        public string NextInstallmentAmount { get; set; }
        [DataMember]
        public string NextInstallmentDate { get; set; }

        [DataMember]
        public string PastdueInterest { get; set; }
        [DataMember]
        public string TotalInterest { get; set; }
        [DataMember]
        public string LoanType { get; set; }
        [DataMember]
        public string LoanSubType { get; set; }
    }
}
