/*
 * Defines the request half of a bill payment exchange as property bags with no logic.
 * REQUEST_MESSAGE pairs a header of routing and session fields with a body that wraps one
 * BILL_PAYMENT_RQ, which in turn nests the source account, bill amount and narration objects. The
 * XmlElement names set the XML tags under XmlSerializer, while the DataContract and DataMember
 * marks let DataContractSerializer handle the same types. Every leaf value, amounts and dates
 * included, is a string.
 */
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.BillPayment
{
    /// <summary>
    /// Each header field travels as a string under its own property name, and XmlSerializer leaves
    /// out any property that is null instead of writing an empty element.
    /// </summary>
    [DataContract()]
    public class BillPaymentRequestHeader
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
        public string CorrTxnRef { get; set; }
        [DataMember()]
        public string TxnDate { get; set; }
        [DataMember()]
        public string CustNIN { get; set; }
        [DataMember()]
        public string EntID { get; set; }
        [DataMember()]
        public string SysID { get; set; }
        [DataMember()]
        public string CustID { get; set; }
        [DataMember()]
        public string TxnStatus { get; set; }
        [DataMember()]
        public string SessLang { get; set; }
        [DataMember()]
        public string VerNo { get; set; }
        [DataMember()]
        public string SessToken { get; set; }
    }

    [DataContract()]
    public class FromAccReq
    {
        [DataMember()]
        public string No { get; set; }
    }

    /// <summary>
    /// Amt and CcyCode stay text, so a value such as 150.00 is passed on exactly as set, with no
    /// numeric parsing or rounding here.
    /// </summary>
    [DataContract()]
    public class BillInfo
    {
        [DataMember()]
        public string Amt { get; set; }
        [DataMember()]
        public string CcyCode { get; set; }
    }

    [DataContract()]
    public class Narrations
    {
        [DataMember()]
        public string Narr { get; set; }
    }

    [DataContract()]
    public class BILL_PAYMENT_RQ
    {
        [DataMember()]
        public string SubscriptionNumber { get; set; }
        [DataMember()]
        public string Company { get; set; }
        [DataMember()]
        public string Service { get; set; }
        [DataMember()]
        public string PayType { get; set; }
        [DataMember()]
        public string PayeeId { get; set; }
        /// <summary>
        /// XmlSerializer would use the property name anyway, so the tag is the same either way, but
        /// the attribute keeps it fixed if the property is renamed.
        /// </summary>
        [XmlElement(ElementName = "FromAcc")]
        [DataMember()]
        public FromAccReq FromAcc { get; set; }
        [XmlElement(ElementName = "BillInfo")]
        [DataMember()]
        public BillInfo BillInfo { get; set; }
        [DataMember()]
        public string Note { get; set; }
        [DataMember()]
        public string Nickname { get; set; }
        [DataMember()]
        public string Purpose { get; set; }
        [DataMember()]
        public string Ref { get; set; }
        [XmlElement(ElementName = "Narrations")]
        [DataMember()]
        public Narrations Narrations { get; set; }
        [DataMember()]
        public string SessionId { get; set; }
        [DataMember()]
        public string UniqueMsgId { get; set; }
        [DataMember()]
        public string OneTimePin { get; set; }
        /// <summary>
        /// These flat amount, currency, rate and charge fields sit beside the nested BillInfo
        /// rather than inside it, so the serialized body can carry both forms.
        /// </summary>
        [DataMember()]
        public string FromAccAmt { get; set; }
        [DataMember()]
        public string FromAccCcyCode { get; set; }
        [DataMember()]
        public string ToAccAmt { get; set; }
        [DataMember()]
        public string ToAccCcyCode { get; set; }
        [DataMember()]
        public string EchRate { get; set; }
        [DataMember()]
        public string CrgAmt { get; set; }
        [DataMember()]
        public string CrgCcy { get; set; }
        [DataMember()]
        public string CrgDesc { get; set; }
    }

    [DataContract()]
    public class BillPaymentRequestBody
    {
        /// <summary>
        /// XmlSerializer writes sendRequest as the BILL_PAYMENT_RQ element, while
        /// DataContractSerializer ignores XmlElement and uses the name sendRequest.
        /// </summary>
        [XmlElement(ElementName = "BILL_PAYMENT_RQ")]
        [DataMember()]
        public BILL_PAYMENT_RQ sendRequest { get; set; }
    }

    [DataContract()]
    public class REQUEST_MESSAGE
    {
        /// <summary>
        /// The lowercase properties map to the RequestHeader and RequestBody tags only through
        /// these attributes, and WELBELOR_MESSAGE.requestMessage holds an instance of this type.
        /// </summary>
        [XmlElement(ElementName = "RequestHeader")]
        [DataMember()]
        public BillPaymentRequestHeader requestHeader { get; set; }
        [XmlElement(ElementName = "RequestBody")]
        [DataMember()]
        public BillPaymentRequestBody requestBody { get; set; }
    }
}
