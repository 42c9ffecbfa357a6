using System;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging
{
    /// <summary>
    /// Request & Response Header
    /// </summary>
    [Serializable()]
    public class Header1
    {
        public string ChannelID { get; set; }

        public string ReferenceID { get; set; }

        public string TimeStamp { get; set; }

        public Entity.Error error { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class REQUESTHeader
    {
        public bool GenerateRequestHeader(string _bankid, string _msgFunction, string _msgType,string _srcApplication, string _timeStamp)
        {
            try
            {
                Utilities.Utility _utils = new Utilities.Utility();
                this.bank_id = _bankid;
                this.msg_function = _msgFunction;
                this.msg_id = _utils.GenerateNewGUID();
                this.msg_type = _msgType;
                this.src_application = _srcApplication;

                if (string.IsNullOrEmpty(_timeStamp))
                    this.timestamp = _utils.GenerateTimeStamp();
                else
                    this.timestamp = _timeStamp;

            }
            catch (Exception ex)
            {
                throw new Exception("Unable to Generate Header",ex);
            }
            
            return true;
        }
        private string msg_idField;

        private string msg_typeField;

        private string msg_functionField;

        private string src_applicationField;

        private string bank_idField;

        private string timestampField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msg_id
        {
            get
            {
                return this.msg_idField;
            }
            set
            {
                this.msg_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msg_type
        {
            get
            {
                return this.msg_typeField;
            }
            set
            {
                this.msg_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msg_function
        {
            get
            {
                return this.msg_functionField;
            }
            set
            {
                this.msg_functionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string src_application
        {
            get
            {
                return this.src_applicationField;
            }
            set
            {
                this.src_applicationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bank_id
        {
            get
            {
                return this.bank_idField;
            }
            set
            {
                this.bank_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }
    }



    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class REPLYHeader
    {
        private string msg_idField;

        private string msg_typeField;

        private string msg_functionField;

        private string src_applicationField;

        private string bank_idField;

        private string timestampField;

        private string error_codeField;

        private string error_descriptionField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msg_id
        {
            get
            {
                return this.msg_idField;
            }
            set
            {
                this.msg_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msg_type
        {
            get
            {
                return this.msg_typeField;
            }
            set
            {
                this.msg_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msg_function
        {
            get
            {
                return this.msg_functionField;
            }
            set
            {
                this.msg_functionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string src_application
        {
            get
            {
                return this.src_applicationField;
            }
            set
            {
                this.src_applicationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bank_id
        {
            get
            {
                return this.bank_idField;
            }
            set
            {
                this.bank_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string error_code
        {
            get
            {
                return this.error_codeField;
            }
            set
            {
                this.error_codeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string error_description
        {
            get
            {
                return this.error_descriptionField;
            }
            set
            {
                this.error_descriptionField = value;
            }
        }

        public bool ProcessHeader()
        {

            try
            {
                if (this.error_codeField == "000")
                {
                    
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to Process Header", ex);
            }
            

            return true;
        }
    }

 
    #region //WELBELOR - Mobile Update - Message Entity

    namespace MobileUpdate
    {

        [System.Runtime.Serialization.DataContractAttribute()]
        public class WELBELORRequestHeader
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string MsgType { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ReqID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ChSysID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string FuncID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string UserID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnRef { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CorrTxnRef { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnDate { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustNIN { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string EntID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SysID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ProcessEntID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string OrigEntID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnStatus { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SessLang { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string VerNo { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SessToken { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class customer
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Mobile { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Provider { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class CUST_UPDATE_DET_RQ
        {
            [System.Xml.Serialization.XmlElement(ElementName = "Customer")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public customer Customer { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class MobileUpdateRequestBody
        {
            [System.Xml.Serialization.XmlElement(ElementName = "CUST_UPDATE_DET_RQ")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public CUST_UPDATE_DET_RQ sendRequest { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class REQUEST_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "RequestHeader")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELBELORRequestHeader requestHeader { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "RequestBody")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public MobileUpdateRequestBody requestBody { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class CustSys
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustID { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class CustEnt
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string EntID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustNIN { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "CustSys")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public CustSys CustSys { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class Cust
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string GrpID { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "CustEnt")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public CustEnt CustEnt { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class Return
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Code { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Desc { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class WELBELORResponseHeader
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string MsgType { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ReqID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ChSysID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string FuncID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string UserID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnRef { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnDate { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "Cust")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public Cust Cust { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnStatus { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SessLang { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "Return")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public Return Return { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class CUST_UPDATE_DET_RS
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Code { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Status { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Description { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class ResponseBody
        {
            [System.Xml.Serialization.XmlElement(ElementName = "CUST_UPDATE_DET_RS")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public CUST_UPDATE_DET_RS getResponse { get; set; }
        }

        public class RESPONSE_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "ResponseHeader")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELBELORResponseHeader responseHeader { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "ResponseBody")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public ResponseBody responseBody { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class WELBELOR_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "REQUEST_MESSAGE")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public REQUEST_MESSAGE requestMessage { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "RESPONSE_MESSAGE")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public RESPONSE_MESSAGE responseMessage { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class MAIN_WELBELOR_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "WELBELOR_MESSAGE")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELBELOR_MESSAGE welbelorMessage { get; set; }
        }
    }
    #endregion

    #region //WELBELOR - Registered Phone Numbers - Message Entity
    namespace GetRegisteredNumbers
    {
        [System.Runtime.Serialization.DataContractAttribute(Name = "Request")]
        public class Request
        {
            public Entity.ChannelHeader Header;

            public RegisteredNumberRequest RegisteredNumberInDTO;
        }

        public class RegisteredNumberRequest
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustomerID { get; set; }
        }

        public class PhoneNumber
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Number { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Type { get; set; }
        }

        public class RegisteredNumberResponse
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public PhoneNumber[] PhoneNumbers { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute(Name = "Response")]
        public class Response
        {
            public Entity.ChannelHeader Header;

            public RegisteredNumberResponse RegisteredNumberOutDTO;
        }
    }
    #endregion


    #region //WELBELOR - SMS Entity
    namespace SMS
    {
        [System.Runtime.Serialization.DataContractAttribute()]
        public class WELBELORHeader
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string MsgType { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ReqID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ChSysID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string FuncID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string UserID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnRef { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CorrTxnRef { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnDate { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustGrpID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustNIN { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string EntID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SysID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CustID { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string TxnStatus { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SessLang { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string VerNo { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string SessToken { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "Return")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public Return Return { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class SEND_SMS_RQ
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Locale { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string FromAddr { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ToAddr { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Body { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Encoding { get; set; }

        }

        public class SEND_SMS_RS
        {
            //No fields in the response
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class Return
        {
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Code { get; set; }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Desc { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class RequestBody
        {
            [System.Xml.Serialization.XmlElement(ElementName = "SEND_SMS_RQ")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public SEND_SMS_RQ sendSMSRequest { get; set; }

        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class ResponseBody
        {
            [System.Xml.Serialization.XmlElement(ElementName = "SEND_SMS_RS")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public SEND_SMS_RS sendSMSResponse { get; set; }

        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class REQUEST_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "RequestHeader")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELBELORHeader requestHeader { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "RequestBody")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public RequestBody requestBody { get; set; }

        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class WELBELOR_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "REQUEST_MESSAGE")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public REQUEST_MESSAGE requestMessage { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "RESPONSE_MESSAGE")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public RESPONSE_MESSAGE responseMessage { get; set; }
        }

        [System.Runtime.Serialization.DataContractAttribute()]
        public class RESPONSE_MESSAGE
        {
            [System.Xml.Serialization.XmlElement(ElementName = "ResponseHeader")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELBELORHeader responseHeader { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "ResponseBody")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public ResponseBody responseBody { get; set; }
        }
    }
    #endregion

}

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CheckCustomerStatusRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountNumber { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CardElegibleForPINGenRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DebitCard { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CardElegibleForPINGenResponseDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class UpdateCustomerPINErrorDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorDescription { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class GetCustomerMobileRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class MobileInfo
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Operator { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class GetOTPRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleKey { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class AuthenticateOTPRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleKey { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CheckCustomerStatusResponseDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FENVIVIA.EAI.WELBELOR.Entity.CustomerPINInfo CustomerPINInfo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsRetailCorporate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsRemedial { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class CheckPINHistoryResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool exists { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class MinistrySalaryRequsetDTO
    {
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class MinistrySalaryResponseDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Ministry", IsNullable = true)]
        public MinistrySalaryInfo[] Ministries { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class MinistrySalaryInfo
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinistryCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinistryName { get; set; }
    }
}


namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CustomerProductInfoRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountNumber { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class CustomerProductInfoResponseDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CIFNumber { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Language { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarketSegment { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Instrument")]
        public ProductInfo[] Instruments { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class ProductInfo
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Category { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Permissions { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class GetCustomerLimitsRequestDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerMarketSegment { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class GetCustomerLimitsResponseDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Limit")]
        public FENVIVIA.EAI.Entity.Limit.CustomerLimit[] CustomerLimits { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class CustomerInformationRequsetDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CustomerInformationResponseDTO
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomerDetail CustomerDetails { get; set; }
    }
}
