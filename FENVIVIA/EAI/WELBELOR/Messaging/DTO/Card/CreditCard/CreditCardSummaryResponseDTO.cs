/*
 * Defines the request and response shapes for the credit card summary, previous statement, current
 * statement and PP current statement calls, plus the card and transaction row types those
 * responses carry as arrays. Each type is a plain data contract: DataContractSerializer writes
 * only members marked [DataMember], and with no Order set it writes them alphabetically rather
 * than in declaration order. Every value travels as a string, including amounts, limits and dates,
 * so no number or date format is checked here and parsing is left to whoever reads the values.
 * Requests and responses are paired only by name; nothing in this file links them.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.CreditCard
{
    /// <summary>
    /// Carries only the customer identifier. With no Name set on the contract, the wire name is the
    /// class name, so renaming the class or CIFNumber changes the XML that other parties expect.
    /// </summary>
    [DataContract]
    public class CreditCardSummaryRequsetDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
    }

    [DataContract]
    public class CreditCardSummaryResponseDTO
    {
        /// <summary>
        /// DataContractSerializer writes a null array as a nil element and reads it back as null,
        /// while an empty array comes back empty, so consumers should check for both.
        /// </summary>
        [DataMember]
        public CardDetail[] Cards { get; set; }
    }

    [DataContract]
    public class CCPreviousStatementRequsetDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string CreditCardNumber { get; set; }
    }

    [DataContract]
    public class CCPreviousStatementResponseDTO
    {
        [DataMember]
        public string CardLimit { get; set; }
        [DataMember]
        public string AvailableLimit { get; set; }
        [DataMember]
        public string PreviousBalance { get; set; }
        [DataMember]
        public string PaymentCredits { get; set; }
        [DataMember]
        public string NewTransactions { get; set; }
        [DataMember]
        public string FeeAndInterest { get; set; }
        [DataMember]
        public string NewBalance { get; set; }
        [DataMember]
        public string StatementDate { get; set; }
        [DataMember]
        public string PaymentDueDate { get; set; }
        [DataMember]
        public string MinimumDueAmount { get; set; }  
        [DataMember]
        public string AccountNumber { get; set; }
         [DataMember]
        public string CustomerName { get; set; }
         [DataMember]
        public string CardType { get; set; }
        /// <summary>
        /// XmlArrayItemAttribute is read only by XmlSerializer, which names each entry Transaction.
        /// DataContractSerializer ignores it and names entries after the item type's contract name,
        /// CCPreviousStmtTransaction, so the two serializers produce different XML for this array.
        /// </summary>
        [DataMember]
        [XmlArrayItemAttribute(ElementName = "Transaction")]
        public CCPreviousStmtTransaction[] Transactions { get; set; }
    }

    /// <summary>
    /// Names the customer identifier CIF, unlike CIFNumber in the previous-statement request. A
    /// caller that fills the wrong name leaves this member null on the receiving side.
    /// </summary>
    [DataContract]
    public class CCCurrentStatementRequsetDTO
    {
        [DataMember]
        public string CIF { get; set; }
        [DataMember]
        public string CreditCardNumber { get; set; }
    }

    [DataContract]
    public class CCCurrentStatementResponseDTO
    {
        [DataMember]
        public string NameOnCard { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string CardLimit { get; set; }
        [DataMember]
        public string TransPendingAmount { get; set; }
        [DataMember]
        public string AvailableLimit { get; set; }
        [DataMember]
        public string CardStatus { get; set; }
        [DataMember]
        [XmlArrayItemAttribute(ElementName = "Transaction")]
        public CCCurrentStmtTransaction[] Transactions { get; set; }
    }

    /// <summary>
    /// Has the same shape as the current-statement request plus a date range. FromDate and ToDate
    /// are free strings, so neither their format nor whether FromDate comes before ToDate is
    /// enforced here.
    /// </summary>
    [DataContract]
    public class PPCurrentStatementRequsetDTO
    {
        [DataMember]
        public string CIF { get; set; }
        [DataMember]
        public string CreditCardNumber { get; set; }
        [DataMember]
        public string FromDate { get; set; }  
        [DataMember]
        public string ToDate { get; set; }
    }

    /// <summary>
    /// Matches CCCurrentStatementResponseDTO member for member except for the transaction item
    /// type, whose rows add BillingDate.
    /// </summary>
    [DataContract]
    public class PPCurrentStatementResponseDTO
    {
        [DataMember]
        public string NameOnCard { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string CardLimit { get; set; }
        [DataMember]
        public string TransPendingAmount { get; set; }
        [DataMember]
        public string AvailableLimit { get; set; }
        [DataMember]
        public string CardStatus { get; set; }
        [DataMember]
        [XmlArrayItemAttribute(ElementName = "Transaction")]
        public PPCurrentStmtTransaction[] Transactions { get; set; }
    }

    /// <summary>
    /// Previous-statement rows carry FCAmount and KDAmount, where current-statement rows carry
    /// TranAmount and BillingAmount, so the row types are not interchangeable.
    /// </summary>
    [DataContract]
    public class CCPreviousStmtTransaction {
        [DataMember]
        public string TranDate { get; set; }
        [DataMember]
        public string TranDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string FCAmount { get; set; }
        [DataMember]
        public string KDAmount { get; set; }  
    }
    [DataContract]
    public class CCCurrentStmtTransaction {
        [DataMember]
        public string TranDate { get; set; }
        [DataMember]
        public string TranDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string TranAmount { get; set; }
        [DataMember]
        public string BillingAmount { get; set; }
    }
    [DataContract]
    public class PPCurrentStmtTransaction {
        [DataMember]
        public string TranDate { get; set; }
        [DataMember]
        public string TranDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string TranAmount { get; set; }
        [DataMember]
        public string BillingAmount { get; set; }
        [DataMember]
        public string BillingDate { get; set; }
    }

    [DataContract]
    public class CardDetail
    {
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string CardType { get; set; }
        [DataMember]
        public string DebitAccount { get; set; }
        [DataMember]
        public string CardName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CardLimit { get; set; }
        [DataMember]
        public string AmountUtilized { get; set; }
        [DataMember]
        public string AvailableLimit { get; set; }
        [DataMember]
        public string DueAmount { get; set; }
        [DataMember]
        public string TransPendingAmount { get; set; }
        [DataMember]
        public string PastDueAmount { get; set; }
        [DataMember]
        public string NoofPastDues { get; set; }
        [DataMember]
        public string RePaymentDate { get; set; }
        [DataMember]
        public string StatementDate { get; set; }

        /// <summary>
        /// PearlPoints sits apart from the other members in the source, but with no Order set it is
        /// still written alphabetically, after PastDueAmount and before RePaymentDate.
        /// </summary>
        [DataMember]
        public string PearlPoints { get; set; }
    }
}
