/*
 * Defines the response half of a bill payment exchange, mirroring the request side.
 * RESPONSE_MESSAGE holds a header and a body. The header nests customer identity (Cust, CustEnt,
 * CustSys) and a Return code and description. The body wraps one BILL_PAYMENT_RS with the account,
 * credit, charge and reference fields. XML tags come from the XmlElement names, and all leaf
 * values are strings passed through without parsing.
 */
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.BillPayment
{
    [DataContract()]
    public class CustSys
    {
        [DataMember()]
        public string CustID { get; set; }
    }

    [DataContract()]
    public class CustEnt
    {
        [DataMember()]
        public string EntID { get; set; }
        [DataMember()]
        public string CustNIN { get; set; }
        [XmlElement(ElementName = "CustSys")]
        [DataMember()]
        public CustSys CustSys { get; set; }
    }

    /// <summary>
    /// Customer identity nests three levels deep, so in XML the customer ID is reached through
    /// Cust, then CustEnt, then CustSys.
    /// </summary>
    [DataContract()]
    public class Cust
    {
        [DataMember()]
        public string GrpID { get; set; }
        [XmlElement(ElementName = "CustEnt")]
        [DataMember()]
        public CustEnt CustEnt { get; set; }
    }

    /// <summary>
    /// Code and Desc are plain strings, and nothing here decides which codes mean success.
    /// </summary>
    [DataContract()]
    public class Return
    {
        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public string Desc { get; set; }
    }

    [DataContract()]
    public class BillPaymentResponseHeader
    {
        [DataMember()]
        public string MsgType { get; set; }
        [DataMember()]
        public string ReqID { get; set; }
        [DataMember()]
        public string ChSysID { get; set; }
        [DataMember()]
        public string FuncID { get; set; }
        [DataMember()]
        public string UserID { get; set; }
        [DataMember()]
        public string TxnRef { get; set; }
        [DataMember()]
        public string TxnDate { get; set; }
        [XmlElement(ElementName = "Cust")]
        [DataMember()]
        public Cust Cust { get; set; }
        [DataMember()]
        public string TxnStatus { get; set; }
        [DataMember()]
        public string SessLang { get; set; }
        [XmlElement(ElementName = "Return")]
        [DataMember()]
        public Return Return { get; set; }
    }

    /// <summary>
    /// FromAccReq on the request side carries only No, while this type also carries an amount and a
    /// currency.
    /// </summary>
    [DataContract()]
    public class FromAccRes
    {
        [DataMember()]
        public string No { get; set; }
        [DataMember()]
        public string Amt { get; set; }
        [DataMember()]
        public string CcyCode { get; set; }
    }

    [DataContract()]
    public class Cr
    {
        [DataMember()]
        public string Amt { get; set; }
        [DataMember()]
        public string CcyCode { get; set; }
    }

    /// <summary>
    /// Crg groups the charge details that the request sends as the flat CrgAmt, CrgCcy and CrgDesc
    /// fields.
    /// </summary>
    [DataContract()]
    public class Crg
    {
        [DataMember()]
        public string Crig { get; set; }
        [DataMember()]
        public string Amt { get; set; }
        [DataMember()]
        public string CcyCode { get; set; }
        [DataMember()]
        public string Desc { get; set; }
    }

    [DataContract()]
    public class BILL_PAYMENT_RS
    {
        [DataMember()]
        public string SubscriptionNumber { get; set; }
        [DataMember()]
        public string RefNo { get; set; }
        [DataMember()]
        public string EchRate { get; set; }
        [XmlElement(ElementName = "FromAcc")]
        [DataMember()]

        public FromAccRes FromAcc { get; set; }
        [XmlElement(ElementName = "Cr")]
        [DataMember()]
        public Cr Cr { get; set; }
        [XmlElement(ElementName = "Crg")]
        [DataMember()]
        public Crg Crg { get; set; }
        [DataMember()]

        public string Note { get; set; }
        [DataMember()]
        public string Purpose { get; set; }
        [DataMember()]
        public string Ref { get; set; }

    }

    [DataContract()]
    public class ResponseBody
    {
        /// <summary>
        /// XmlSerializer writes getResponse as the BILL_PAYMENT_RS element, while
        /// DataContractSerializer ignores XmlElement and uses the property name.
        /// </summary>
        [XmlElement(ElementName = "BILL_PAYMENT_RS")]
        [DataMember()]
        public BILL_PAYMENT_RS getResponse { get; set; }
    }

    /// <summary>
    /// WELBELOR_MESSAGE.responseMessage holds an instance of this type, and its lowercase
    /// properties map to the ResponseHeader and ResponseBody tags through XmlElement.
    /// </summary>
    public class RESPONSE_MESSAGE
    {
        [XmlElement(ElementName = "ResponseHeader")]
        [DataMember()]
        public BillPaymentResponseHeader responseHeader { get; set; }

        [XmlElement(ElementName = "ResponseBody")]
        [DataMember()]
        public ResponseBody responseBody { get; set; }

    }
}
