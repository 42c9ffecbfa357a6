/*
 * Defines the message types for a request that names one entry by No and a response holding a
 * single CardDetails object. It mirrors the CCInquiry types: the same envelope chain from
 * MAIN_WELBELOR_MESSAGE through WELBELOR_MESSAGE to a request and a response, the same request
 * header fields, and the same Cust and Return blocks. The class names repeat across the two
 * namespaces, so only the namespace keeps them apart, and code importing both must qualify or
 * alias them. The request adds No and an empty StmtCriteria, and the response body returns one
 * CardDetails rather than an array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.CardDetails
{
    /// <summary>
    /// Its field set matches the CCInquiry request header exactly, but it is a distinct type, so a
    /// header built for one message cannot be assigned to the other without copying each property.
    /// </summary>
    [DataContract]
    public class CardDetailsRequestHeader
    {
        [DataMember]
        public string MsgType { get; set; }
        [DataMember]
        public string ReqID { get; set; }
        [DataMember]
        public string ChSysID { get; set; }
        [DataMember]
        public string FuncID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string TxnRef { get; set; }
        [DataMember]
        public string CorrTxnRef { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
        [DataMember]
        public string CustNIN { get; set; }
        [DataMember]
        public string EntID { get; set; }
        [DataMember]
        public string SysID { get; set; }
        [DataMember]
        public string CustID { get; set; }
        [DataMember]
        public string TxnStatus { get; set; }
        [DataMember]
        public string SessLang { get; set; }
        [DataMember]
        public string VerNo { get; set; }
        [DataMember]
        public string SessToken { get; set; }
    }

    /// <summary>
    /// No members: a set reference writes an empty StmtCriteria element, and a null one is omitted
    /// by XmlSerializer.
    /// </summary>
    [DataContract]
    public class StmtCriteria
    {

    }

    [DataContract]
    public class CC_PERIOD_STMT_RQ
    {
        /// <summary>
        /// The response has its own No field in CC_PERIOD_STMT_RS. Nothing in these types copies or
        /// compares the two.
        /// </summary>
        [DataMember]
        public string No { get; set; }
        [XmlElement(ElementName = "StmtCriteria")]
        [DataMember]
        public StmtCriteria StmtCriteria { get; set; }
    }

    [DataContract]
    public class CardDetailsRequestBody
    {
        [XmlElement(ElementName = "CC_PERIOD_STMT_RQ")]
        [DataMember]
        public CC_PERIOD_STMT_RQ sendRequest { get; set; }
    }

    [DataContract]
    public class REQUEST_MESSAGE
    {
        [XmlElement(ElementName = "RequestHeader")]
        [DataMember]
        public CardDetailsRequestHeader requestHeader { get; set; }
        [XmlElement(ElementName = "RequestBody")]
        [DataMember]
        public CardDetailsRequestBody requestBody { get; set; }
    }

    [DataContract]
    public class CustSys
    {
        [DataMember]
        public string CustID { get; set; }
    }

    [DataContract]
    public class CustEnt
    {
        [DataMember]
        public string EntID { get; set; }
        [DataMember]
        public string CustNIN { get; set; }
        [XmlElement(ElementName = "CustSys")]
        [DataMember]
        public CustSys CustSys { get; set; }
    }

    [DataContract]
    public class Cust
    {
        [DataMember]
        public string GrpID { get; set; }
        [XmlElement(ElementName = "CustEnt")]
        [DataMember]
        public CustEnt CustEnt { get; set; }
    }

    [DataContract]
    public class Return
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Desc { get; set; }
    }
    /// <summary>
    /// Field for field the same as BillPaymentResponseHeader in CCInquiry, under a different name
    /// and namespace. Customer identifiers again sit under Cust.CustEnt.CustSys.
    /// </summary>
    [DataContract]
    public class CardDetailsResponseHeader
    {
        [DataMember]
        public string MsgType { get; set; }
        [DataMember]
        public string ReqID { get; set; }
        [DataMember]
        public string ChSysID { get; set; }
        [DataMember]
        public string FuncID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string TxnRef { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
        [XmlElement(ElementName = "Cust")]
        [DataMember]
        public Cust Cust { get; set; }
        [DataMember]
        public string TxnStatus { get; set; }
        [DataMember]
        public string SessLang { get; set; }
        [XmlElement(ElementName = "Return")]
        [DataMember]
        public Return Return { get; set; }
    }

    /// <summary>
    /// Compared with the summary Card, it has no No, EntID, CustEntID, CcyDesc, AvailTran,
    /// BillerInfo, IsPrepaid or points fields. Every member is a string.
    /// </summary>
    [DataContract]
    public class CardDetails
    {
        [DataMember]
        public string HolderName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Cat { get; set; }
        [DataMember]
        public string Co { get; set; }
        [DataMember]
        public string CcyCode { get; set; }
        [DataMember]
        public string Lmt { get; set; }
        [DataMember]
        public string AmtUtil { get; set; }
        [DataMember]
        public string AvailBal { get; set; }
        [DataMember]
        public string OsBal { get; set; }
        [DataMember]
        public string OsBalBase { get; set; }
        [DataMember]
        public string PendingAmt { get; set; }
        [DataMember]
        public string AmtPasDue { get; set; }
        [DataMember]
        public string NoOfPasDue { get; set; }
        [DataMember]
        public string MinAmtDue { get; set; }
        [DataMember]
        public string MinAmtDueDate { get; set; }
        [DataMember]
        public string IssueDate { get; set; }
        [DataMember]
        public string ExpDate { get; set; }

    }

    [DataContract]
    public class BillerInfo
    {
        [DataMember]
        public string BillerCode { get; set; }
        [DataMember]
        public string BillerService { get; set; }
    }
    [DataContract]
    public class CC_PERIOD_STMT_RS
    {
        [DataMember]
        public string No { get; set; }
        /// <summary>
        /// A single object rather than an array, so one response carries exactly one CardDetails
        /// element.
        /// </summary>
        [XmlElement(ElementName = "CardDetails")]
        [DataMember]
        public CardDetails CardDetails { get; set; }

    }

    [DataContract]
    public class ResponseBody
    {
        /// <summary>
        /// The XML name is CC_PERIOD_STMT_RS, while DataContractSerializer uses the property name
        /// getResponse.
        /// </summary>
        [XmlElement(ElementName = "CC_PERIOD_STMT_RS")]
        [DataMember]
        public CC_PERIOD_STMT_RS getResponse { get; set; }
    }
    public class RESPONSE_MESSAGE
    {
        [XmlElement(ElementName = "ResponseHeader")]
        [DataMember]
        public CardDetailsResponseHeader responseHeader { get; set; }
        [XmlElement(ElementName = "ResponseBody")]
        [DataMember]
        public ResponseBody responseBody { get; set; }
    }

    [DataContract]
    public class WELBELOR_MESSAGE
    {
        [XmlElement(ElementName = "REQUEST_MESSAGE")]
        [DataMember]
        public REQUEST_MESSAGE requestMessage { get; set; }
        [XmlElement(ElementName = "RESPONSE_MESSAGE")]
        [DataMember]
        public RESPONSE_MESSAGE responseMessage { get; set; }
    }
    /// <summary>
    /// The XmlSerializer root name is MAIN_WELBELOR_MESSAGE here and in CCInquiry alike, so the
    /// root does not tell the two message kinds apart. The body element, CC_PERIOD_STMT_RQ/RS or
    /// CC_SUMMARY_RQ/RS, does.
    /// </summary>
    [DataContract]
    public class MAIN_WELBELOR_MESSAGE
    {
        [XmlElement(ElementName = "WELBELOR_MESSAGE")]
        [DataMember]
        public WELBELOR_MESSAGE welbelorMessage { get; set; }
    }
}
