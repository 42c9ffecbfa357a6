/*
 * Defines the object graph for an inquiry exchange that returns a list of card entries. The types
 * are shaped so that XmlSerializer, which reads the XmlElement names, and DataContractSerializer,
 * which reads DataContract and DataMember, can both write them. MAIN_WELBELOR_MESSAGE holds a
 * WELBELOR_MESSAGE, which carries a REQUEST_MESSAGE and a RESPONSE_MESSAGE side by side, and each
 * of those pairs a header with a body. The request body wraps an empty CC_SUMMARY_RQ, so the
 * header holds every request value. The response body returns a Count and an array of Card
 * entries. Every scalar member is a string, so no number or date is parsed or checked by these
 * types.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.CCInquiry
{
    /// <summary>
    /// Request header of 16 flat string fields. Under XmlSerializer a null property is left out of
    /// the output rather than written as an empty element, while DataContractSerializer writes it
    /// with i:nil="true".
    /// </summary>
    [DataContract]   
    public class CCInquiryRequestHeader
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
    /// Has no members, so the element's presence is its whole payload: a set reference writes an
    /// empty CC_SUMMARY_RQ element, and a null sendRequest makes XmlSerializer drop the element
    /// entirely.
    /// </summary>
    [DataContract]
    public class CC_SUMMARY_RQ
    {
        
    }

    [DataContract]
    public class CCInquiryRequestBody
    {
        /// <summary>
        /// XmlSerializer writes this property as CC_SUMMARY_RQ, but DataContractSerializer ignores
        /// XmlElement and uses the property name sendRequest, so the two serializers do not produce
        /// the same element names.
        /// </summary>
        [XmlElement(ElementName = "CC_SUMMARY_RQ")]
        [DataMember]
        public CC_SUMMARY_RQ sendRequest { get; set; }
    }

    /// <summary>
    /// Under XmlSerializer the children appear in declaration order, header then body.
    /// DataContractSerializer, with no Order set, sorts members alphabetically, which puts
    /// requestBody before requestHeader.
    /// </summary>
    [DataContract]
    public class REQUEST_MESSAGE
    {
        [XmlElement(ElementName = "RequestHeader")]
        [DataMember]
        public CCInquiryRequestHeader requestHeader { get; set; }
        [XmlElement(ElementName = "RequestBody")]
        [DataMember]
        public CCInquiryRequestBody requestBody { get; set; }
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

    /// <summary>
    /// Used only by the response header here. Reading the response CustID means walking
    /// Cust.CustEnt.CustSys, with a null check at each level, because any level may be absent in
    /// received XML.
    /// </summary>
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
    /// Unlike the request header, it carries the customer identifiers inside the nested Cust object
    /// rather than as flat CustNIN, EntID and CustID fields. It has no SysID, CorrTxnRef, VerNo or
    /// SessToken, and it adds the Return block with Code and Desc.
    /// </summary>
    [DataContract]
    public class BillPaymentResponseHeader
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

    [DataContract]
    public class AvailTran
    {
        [DataMember]
        public string TranName { get; set; }
    }

    [DataContract]
    public class BillerInfo
    {
        [DataMember]
        public string BillerCode { get; set; }
        [DataMember]
        public string BillerService { get; set; }
    }

    /// <summary>
    /// One entry of the response list. Every value, including AvailBal, ExpDate, NoOfPasDue and
    /// IsPrepaid, stays a string, so any arithmetic or date handling happens in the caller.
    /// </summary>
    [DataContract]
    public class Card
    {
        [DataMember]
        public string No { get; set; }
        [DataMember]
        public string HolderName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string EntID { get; set; }
        [DataMember]
        public string CustEntID { get; set; }
        [DataMember]
        public string Cat { get; set; }
        [DataMember]
        public string Co { get; set; }
        [DataMember]
        public string CcyCode { get; set; }
        [DataMember]
        public string CcyDesc { get; set; }
        [DataMember]
        public string Lmt { get; set; }
        [DataMember]
        public string AmtUtil { get; set; }
        [DataMember]
        public string AvailBal { get; set; }
        [DataMember]
        public string AmtPasDue { get; set; }
        [DataMember]
        public string NoOfPasDue { get; set; }
        [DataMember]
        public string PendingAmt { get; set; }
        [DataMember]
        public string ExpDate { get; set; }
        [DataMember]
        public string MinAmtDue { get; set; }
        [DataMember]
        public string MinAmtDueDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string IssueDate { get; set; }
        [DataMember]
        public string OsBal { get; set; }
        [DataMember]
        public string OsBalBase { get; set; }
        /// <summary>
        /// AvailTran and BillerInfo are single nested objects, not lists, so each card maps to at
        /// most one element of each.
        /// </summary>
        [XmlElement(ElementName = "AvailTran")]
        [DataMember]
        public AvailTran AvailTran { get; set; }
        [XmlElement(ElementName = "BillerInfo")]
        [DataMember]
        public BillerInfo BillerInfo { get; set; }
        [DataMember]
        public string IsPrepaid { get; set; }
        [DataMember]
        public string TotalPointsEarned { get; set; }
        [DataMember]
        public string TotalPointsRedeemed { get; set; }
        [DataMember]
        public string PreviousTotalEarned { get; set; }
    }

    /// <summary>
    /// Count is stored independently of Card. Nothing here derives it from the array length or
    /// compares the two, so Count "3" with two Card entries deserializes without error.
    /// </summary>
    [DataContract]
    public class CC_SUMMARY_RS
    {
        [DataMember]
        public string Count { get; set; }
        /// <summary>
        /// XmlElement on an array makes XmlSerializer write each entry as its own Card element
        /// directly under CC_SUMMARY_RS, with no wrapping element. A null array writes no Card
        /// elements.
        /// </summary>
        [XmlElement(ElementName = "Card")]
        [DataMember]
        public Card[] Card { get; set; }

    }

    [DataContract]
    public class ResponseBody
    {
        /// <summary>
        /// Same pattern as sendRequest: the XML name is CC_SUMMARY_RS, but the data contract member
        /// name is getResponse.
        /// </summary>
        [XmlElement(ElementName = "CC_SUMMARY_RS")]
        [DataMember]
        public CC_SUMMARY_RS getResponse { get; set; }
    }
    public class RESPONSE_MESSAGE
    {
        [XmlElement(ElementName = "ResponseHeader")]
        [DataMember]
        public BillPaymentResponseHeader responseHeader { get; set; }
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
        /// <summary>
        /// Request and response share one envelope type. Whichever side is null is omitted by
        /// XmlSerializer, so the same graph serves both directions.
        /// </summary>
        [XmlElement(ElementName = "RESPONSE_MESSAGE")]
        [DataMember]
        public RESPONSE_MESSAGE responseMessage { get; set; }
    }
    /// <summary>
    /// Outermost wrapper. The root element name comes from the class name, MAIN_WELBELOR_MESSAGE,
    /// because no XmlRoot attribute is given.
    /// </summary>
    [DataContract]
    public class MAIN_WELBELOR_MESSAGE
    {
        /// <summary>
        /// Under XmlSerializer the root MAIN_WELBELOR_MESSAGE has a single WELBELOR_MESSAGE child.
        /// Under DataContractSerializer that child takes the property name welbelorMessage.
        /// </summary>
        [XmlElement(ElementName = "WELBELOR_MESSAGE")]
        [DataMember]
        public WELBELOR_MESSAGE welbelorMessage { get; set; }
    }
}
