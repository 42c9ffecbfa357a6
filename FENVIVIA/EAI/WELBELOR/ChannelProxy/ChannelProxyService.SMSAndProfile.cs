/*
 * Channel entry points for an account-and-customer-profile lookup and for sending a free-text SMS,
 * plus private helpers for SMS and for direct AUBOIS queries. Each entry point works on state
 * shared through the base class: it sets tranLog.SERVICE_CODE, inserts the log row before the work
 * and updates it in a finally block, fills the internal message in _moManager and builds the typed
 * response from it. The SMS helpers build a WELBELOR_MESSAGE from the SMSDefaultInfo section,
 * serialize it to XML text, send it through the SOAP client and map the reply's return code onto
 * the header. The query helpers read one OUTPUT value and likewise report their outcome through
 * the header's error.
 */
using System;
using System.Linq;
using System.Text;
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
	public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {
        /*
        * Method Name: GetNXPCustomerProfile
        * Description: Entry-point method from channel to get Account Detail from NXP
         *              This method exposes its functionality to Channel Adaptors and/or any other external/ wrapper channel system.
         *              The method can also get Customer Information from NXP.
        */
        public void GetNXPCustomerProfile(ref ChannelHeader header,
            FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account.AccountDetailRequsetDTO AccountDetailRequest,
            out AccountDetailResponseDTO AccountDetailResponse,  // AccountDetail + Customer Information (if required)
            out Customer CustomerInfo)
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "GetNXPCustomerProfile";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            // Both out values are set first, so every exit, including the early return from the
            // inner catch, hands the caller a non-null DTO and customer.
            AccountDetailResponse = new FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account.AccountDetailResponseDTO();
            CustomerInfo = new Customer();

            TransactionLogger clientLogger = new TransactionLogger();
            // This code is only recorded in the transaction log; the message itself is parsed and
            // answered under the account-detail service code below.
            string sServiceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_NXP_CUSTOMER_PROFILE"];

            #region Logging

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Processing Message");

            #endregion

            try
            {
                // Set before the insert so the new row carries it; tranLog is the base-class log
                // object that the finally block updates.
                tranLog.SERVICE_CODE = sServiceCode;

                string sChannelProxyMessageObjectName = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_ACCOUNT_DETAIL"];
                // Parses the channel request into _moManager under the account-detail object name;
                // the same name is used again to build the response.
                parseChannelProxyRequest(sChannelProxyMessageObjectName, "CC");

                // Logged after parsing so REQUEST_MESSAGE holds the parsed internal elements; a
                // logging failure is swallowed and processing goes on.
                clientLogger.addtoTranLog(ref tranLog, this._moManager._internalMessageElements);
                
                #region Mapping Process
                try
                {
                    FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Proceed to call Service [ACCOUNT DETAIL INQUIRY]");
                    // Success is judged from header.error afterwards, not from the returned bool,
                    // so the response DTO is built from _moManager whether or not the call
                    // succeeded.
                    base.getAccountDetailHelper(ref header);

                    // prepare response //
                    AccountDetailResponse = (FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account.AccountDetailResponseDTO)prepareChannelProxyResponse(typeof(FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account.AccountDetailResponseDTO),  sChannelProxyMessageObjectName, "CC");

                    // retrieve Customer Information if call to Account Detail Inquiry is successful //
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        // Reached only when the account-detail call ended with ProcessedOKError;
                        // otherwise CustomerInfo stays the empty customer created at the top.
                        FENVIVIA.Core.Logger.logDebug(sClass,sMethod, "Will get customer information from NXP");
                                                
                        // A fresh customer whose two keys are both the account's CIF, so
                        // GetCustomer filters CUSTOMER_ID and RELATIONSHIP_NUM on the same value.
                        CustomerInfo = new FENVIVIA.EAI.Entity.Customer();
                        // A null AccountDetail, or an empty CIF that GetCustomer refuses as
                        // Missing Customer Id, throws here, and the inner catch turns it into the
                        // exception error.
                        CustomerInfo.CustomerId = AccountDetailResponse.AccountDetail.CIFNumber;
                        CustomerInfo.RelationshipNum = AccountDetailResponse.AccountDetail.CIFNumber;


                        // If mapping is successful, Get Customer Profile directly from Customer Entity //
                        Customer[] arrCustomer = CustomerInfo.GetCustomer();

                        // With no matching profile GetCustomer returns null and CustomerInfo keeps
                        // only the two CIF keys; otherwise the first row is returned.
                        if (arrCustomer != null && arrCustomer.Where(s => s!=null).Count() > 0) CustomerInfo = arrCustomer[0];

                    }
                   
                }
                catch (Exception ex)
                {
                    FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                    if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                    // The inner handler sets the exception error and returns; the finally block
                    // below still updates the log and frees resources.
                    setExceptionError(ref header);
                    return;
                }
                #endregion                               
            }
            catch (Exception ex)
            {
                // Reached by failures before the mapping step, such as parsing the request.
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                setExceptionError(ref header);               
            }
            finally
            {
                // Runs on every exit; RESPONSE_MESSAGE is taken from _dtoManager's elements, which
                // are read here before freeResources runs.
                clientLogger.updateTranLog(ref tranLog, this._dtoManager._internalMessageElements);
                clientLogger = null;
                freeResources();
                #region Logging Exit

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Existing Message**********");

                #endregion

            }

        }

        /*
         * Method Name: SendAUBSMS
         * Description: Entry-point method from channel to send an SMS to a mobile number 
         *              This method exposes its functionality to Channel Adaptors and/or any other external/ wrapper channel system.        
        */
        public void SendAUBSMS(ref ChannelHeader header,
             FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS.SendSMSRequestDTO SendSMSRequest,
            out FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS.SendSMSResponseDTO SendSMSResponse)
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "SendAUBSMS";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            // Set before any work so the out value is assigned on every path.
            SendSMSResponse = new FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS.SendSMSResponseDTO();

            TransactionLogger clientLogger = new TransactionLogger();
            string sServiceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_SEND_MESSAGE"];            
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Processing Header");
            
            // Runs before the try block, so an exception here reaches the caller directly and no
            // log row is written.
            processHeader(ref header);

            #region Logging

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Processing Message");

            #endregion

            // Set before the insert so the new row carries the send-message service code.
            tranLog.SERVICE_CODE = sServiceCode;
                            


            try
            {
                #region Logging Transaction (Start)

                // Inserted without message elements, so REQUEST_MESSAGE is whatever tranLog
                // already held.
                clientLogger.addtoTranLog(ref tranLog);

                #endregion

              
                #region Mapping Process
                try
                {                                       
                    // Only the destination is copied here; the language and text go to the helper
                    // separately.
                    FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo _mobileInfo = new FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo();
                    _mobileInfo.Number = SendSMSRequest.Number;
                    _mobileInfo.Operator = SendSMSRequest.Operator;

                    // True only when the SMS service answered with ProcessedOKError; an exception
                    // or an error reply has already set the header's error.
                    bool bSendSMSResult = sendManualSMSHelper(ref header, _mobileInfo, SendSMSRequest.SMSLang, SendSMSRequest.SMSText);

                    if (!bSendSMSResult)
                    {
                        // IntSMSStatus is put into the internal message so the response built
                        // below reports the outcome to the channel.
                        _moManager.setFieldValue("IntSMSStatus", "Not Successfully Sent");
                        FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "SMS not successfully sent to # : " + SendSMSRequest.Number, FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                    }
                    else
                    {                        
                        _moManager.setFieldValue("IntSMSStatus", "Successfully Sent");
                        FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "SMS successfully sent to # : " + SendSMSRequest.Number, FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                    }

                    // The response is built from _moManager under the send-message service code;
                    // the header keeps the error the SMS helper set.
                    SendSMSResponse = (FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS.SendSMSResponseDTO)prepareChannelProxyResponse(typeof(FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS.SendSMSResponseDTO), sServiceCode, "CC");
                    
                }
                catch (Exception ex)
                {
                    // This handler reports ExceptionError with the exception's own message as the
                    // description, where the outer one uses setExceptionError; both leave through
                    // the finally block.
                    base.mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }
                #endregion

               
            }
            catch (Exception ex)
            {
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                setExceptionError(ref header);
                return;
            }
            finally
            {
                #region Logging Transaction (End)

                // Updated without elements, so RESPONSE_MESSAGE is written only if tranLog already
                // held one; SERVICE_CODE is non-null, so the update always has a column to write.
                clientLogger.updateTranLog(ref tranLog);
                clientLogger = null;

                #endregion

                #region Logging Exit

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Existing Message**********");

                #endregion
            }         
        }

       
        

        #region Internal Helper Functions

        /// <summary>
        /// Sends a templated SMS with the OTP filled in and maps the reply's return code onto
        /// _header; returns true whenever the service answered and the reply was read, and false
        /// after an exception.
        /// </summary>
        private bool sendSMSHelper(ref ChannelHeader _header, string msgType, FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo _mobileInfo, string languageCode, string OTP, string smsTemplateKey = "")
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "sendSMSHelper";

            string requestBody = "";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoapClient _aubsmsserviceClient = null;
            try
            {


                // The client's endpoint configuration name comes from appSettings
                // AUBSMSSERVICE_BINDING.
                _aubsmsserviceClient = new FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoapClient(System.Configuration.ConfigurationManager.AppSettings["AUBSMSSERVICE_BINDING"].ToString());

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Calling Service [DataServiceSoap] [ProcessRequestString]");                                
                
                requestBody = prepareSMSMessageRequest(ref _header, msgType, _mobileInfo, languageCode, OTP, smsTemplateKey);
                // The UTF-8 writer starts the serialized text with a byte-order mark, which
                // decoding keeps as the first character; that character is dropped before sending.
                requestBody = requestBody.Substring(1);
                
                FENVIVIA.EAI.Utilities.Utility utility = new FENVIVIA.EAI.Utilities.Utility();
                // The service takes and returns the whole message as one XML string.
                string responseBody = _aubsmsserviceClient.ProcessRequestString(requestBody);

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Response [" + responseBody + "]");

                // Bind Response Body as DTO
                FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE responseBodyDTO = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE();
                
                // A reply that does not deserialize as WELBELOR_MESSAGE throws into the catch,
                // which sets the exception error.
                object _responseDTO = utility.DeSerializeXMLAsObject(responseBodyDTO.GetType(), responseBody);
                responseBodyDTO = (FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE)_responseDTO;

                string sProcessingCode = "";
                string sProcessingMessage = "";

                // Each level is checked in turn; if any is missing, code and description stay
                // empty strings and are mapped as such.
                if (responseBodyDTO != null)
                    if (responseBodyDTO.responseMessage != null)
                        if (responseBodyDTO.responseMessage.responseHeader != null)
                            if (responseBodyDTO.responseMessage.responseHeader.Return != null)
                            {
                                sProcessingCode = responseBodyDTO.responseMessage.responseHeader.Return.Code;
                                sProcessingMessage = responseBodyDTO.responseMessage.responseHeader.Return.Desc;
                            }
               

                // Closed before mapping; the Abort in the finally block then runs on every path
                // and has no effect once Close has completed.
                _aubsmsserviceClient.Close();
                base.mapWELBELORError(ref _header, sProcessingCode, sProcessingMessage);

                #region Logging Exit

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Existing Message**********");

                #endregion

                // True even when the code mapped above is an error, so the SMS outcome is known
                // only from _header.
                return true;

            }
            catch (Exception ex)
            {
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                setExceptionError(ref _header);

                return false;
            }
            finally
            {
                if (_aubsmsserviceClient != null) _aubsmsserviceClient.Abort();
            }
        }

        /// <summary>
        /// Same exchange as sendSMSHelper, but the body is the caller's text and the result is true
        /// only when the mapped code is ProcessedOKError.
        /// </summary>
        private bool sendManualSMSHelper(ref ChannelHeader _header, FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo _mobileInfo, string languageCode, string SMSText)
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "sendManualSMSHelper";

            string requestBody = "";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoapClient _aubsmsserviceClient = null;
            try
            {


                // Endpoint configuration name from AUBSMSSERVICE_BINDING, as in sendSMSHelper.
                _aubsmsserviceClient = new FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoapClient(System.Configuration.ConfigurationManager.AppSettings["AUBSMSSERVICE_BINDING"].ToString());

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Calling Service [DataServiceSoap] [ProcessRequestString]");

                // The caller's text becomes the body as given; no template lookup or placeholder
                // is involved.
                requestBody = prepareManualSMSMessageRequest(ref _header, _mobileInfo, languageCode, SMSText);
                // Drops the leading byte-order mark character, as in sendSMSHelper.
                requestBody = requestBody.Substring(1);

                FENVIVIA.EAI.Utilities.Utility utility = new FENVIVIA.EAI.Utilities.Utility();
                string responseBody = _aubsmsserviceClient.ProcessRequestString(requestBody);

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Response [" + responseBody + "]");

                // Bind Response Body as DTO
                FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE responseBodyDTO = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE();

                // A reply that does not deserialize throws into the catch.
                object _responseDTO = utility.DeSerializeXMLAsObject(responseBodyDTO.GetType(), responseBody);
                responseBodyDTO = (FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE)_responseDTO;

                string sProcessingCode = "";
                string sProcessingMessage = "";

                // If any level is missing, the code and description stay empty and are mapped that
                // way.
                if (responseBodyDTO != null)
                    if (responseBodyDTO.responseMessage != null)
                        if (responseBodyDTO.responseMessage.responseHeader != null)
                            if (responseBodyDTO.responseMessage.responseHeader.Return != null)
                            {
                                sProcessingCode = responseBodyDTO.responseMessage.responseHeader.Return.Code;
                                sProcessingMessage = responseBodyDTO.responseMessage.responseHeader.Return.Desc;
                            }


                _aubsmsserviceClient.Close();
                base.mapWELBELORError(ref _header, sProcessingCode, sProcessingMessage);

                #region Logging Exit

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Existing Message**********");

                #endregion

                // SendAUBSMS relies on this comparison to choose its IntSMSStatus text.
                return _header.error.ErrorCode == ProcessedOKError;

            }
            catch (Exception ex)
            {
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                // An exception sets the exception error and returns false, which SendAUBSMS
                // reports as not sent.
                setExceptionError(ref _header);

                return false;
            }
            finally
            {
                // Abort runs on every path; after Close it has no effect, and after an exception
                // it releases the client.
                if (_aubsmsserviceClient != null) _aubsmsserviceClient.Abort();
            }
        }

        /// <summary>
        /// Builds the serialized WELBELOR_MESSAGE for a templated SMS: header fields from
        /// SMSDefaultInfo, and a body from an SMS_TEMPLATE row with !FIELD1 replaced by the OTP.
        /// </summary>
        private string prepareSMSMessageRequest(ref ChannelHeader _header, string msgType, FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo _mobileInfo,   string languageCode, string OTP, string smsTemplateKey = "")
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "prepareSMSMessageRequest";
            string requestBody = "";
            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion            
                       
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Creating SMS Request Message");
          
            // Get default SMS Header and Body Values //
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Getting default configuration");                
            // Every value below is read with ToString, so a missing section or key throws
            // NullReferenceException, which the calling helper catches.
            System.Collections.Specialized.NameValueCollection defaultSMSInfoConfig = System.Configuration.ConfigurationManager.GetSection("SMSDefaultInfo") as System.Collections.Specialized.NameValueCollection;

            // Populate Header
            FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELORHeader smsHeader = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELORHeader();
            smsHeader.MsgType = defaultSMSInfoConfig["MsgType"].ToString();
            smsHeader.ReqID = defaultSMSInfoConfig["ReqID"].ToString();
            smsHeader.ChSysID = defaultSMSInfoConfig["ChSysID"].ToString();
            smsHeader.FuncID = defaultSMSInfoConfig["FuncID"].ToString();
            smsHeader.UserID = defaultSMSInfoConfig["UserID"].ToString();

            // Only TxnRef and TxnDate are generated per message; TxnRef is IVR followed by a new
            // message id, and every other header field is a fixed configuration value.
            smsHeader.TxnRef = "IVR" + base.generatedWELBELORMessageID();
            smsHeader.CorrTxnRef = defaultSMSInfoConfig["CorrTxnRef"].ToString();
            smsHeader.TxnDate = base.generateWELBELORTimeStamp();
            smsHeader.CustGrpID = defaultSMSInfoConfig["CustGrpID"].ToString();
            smsHeader.CustNIN = defaultSMSInfoConfig["CustNIN"].ToString();
            smsHeader.EntID = defaultSMSInfoConfig["EntID"].ToString();
            smsHeader.SysID = defaultSMSInfoConfig["SysID"].ToString();
            smsHeader.CustID = defaultSMSInfoConfig["CustID"].ToString();
            smsHeader.TxnStatus = defaultSMSInfoConfig["TxnStatus"].ToString();
            smsHeader.SessLang = defaultSMSInfoConfig["SessLang"].ToString();
            smsHeader.VerNo = defaultSMSInfoConfig["VerNo"].ToString();
            smsHeader.SessToken = defaultSMSInfoConfig["SessToken"].ToString();

            FENVIVIA.EAI.WELBELOR.Messaging.SMS.SEND_SMS_RQ smsRequest = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.SEND_SMS_RQ();
            // The locale entry depends on the language: languageCode L reads the entry Locale_L.
            smsRequest.Locale = defaultSMSInfoConfig["Locale_" + languageCode].ToString();
            smsRequest.FromAddr = defaultSMSInfoConfig["FromAddr"].ToString();
            // The address is the number followed by the operator text, the reverse of
            // getMobileNumberFromOIS, which splits the last character off as the operator.
            smsRequest.ToAddr = _mobileInfo.Number + _mobileInfo.Operator;
            smsRequest.Encoding = defaultSMSInfoConfig["Encoding"].ToString();
           
            string smsKey = "";

            // Without a template key the entry is Body_Locale_L; with template key K it is
            // K_Body_Locale_L. That entry's value is the TEMPLATE_ID looked up below.
            if (string.IsNullOrEmpty(smsTemplateKey))
                smsKey = "Body_Locale_" + languageCode;
            else
                smsKey = smsTemplateKey + "_Body_Locale_" + languageCode;

           // Get Template from NCRODS //
            FENVIVIA.Core.DataBase.OledbSqlHelper ncrodsHelper = new FENVIVIA.Core.DataBase.OledbSqlHelper(System.Configuration.ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString,
                         System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["NCRODSEncrypted"]), false, false);
                            
            // The template id comes from the configuration entry chosen above and is placed inside
            // single quotes as a SQL literal.
            string sSQL = "SELECT MESSAGE_ENG FROM SMS_TEMPLATE WHERE TEMPLATE_ID = '" + defaultSMSInfoConfig[smsKey].ToString() + "'";
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Executing Query : " + sSQL);
            // Only the MESSAGE_ENG column is read, whatever the language code.
            string sField = ncrodsHelper.getSingleValue(sSQL, "MESSAGE_ENG");

            // Replace Field from OTP //                
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Query executed. Retrieving Values");
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "MESSAGE_ENG [" + sField +"]");
                          
            // Every occurrence of !FIELD1 in the template becomes the OTP.
            sField = sField.Replace("!FIELD1", OTP);
            smsRequest.Body = sField;

            FENVIVIA.EAI.WELBELOR.Messaging.SMS.RequestBody smsRequestBody = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.RequestBody();
            smsRequestBody.sendSMSRequest = smsRequest;

            // The header and body are nested under requestMessage; the helpers read the reply from
            // responseMessage instead.
            FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE smsRequestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE();
            smsRequestMessage.requestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.REQUEST_MESSAGE();
            smsRequestMessage.requestMessage.requestHeader = smsHeader;
            smsRequestMessage.requestMessage.requestBody = smsRequestBody;

            // Serialize Request //
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Serializing Message");
            FENVIVIA.EAI.Utilities.Utility utility = new FENVIVIA.EAI.Utilities.Utility();
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE));

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(ms, Encoding.UTF8);
            // Serialized through an XmlTextWriter that writes UTF-8 into the memory stream; the
            // bytes are decoded back to text below.
            serializer.Serialize(writer, smsRequestMessage);

            // Decoded as UTF-8 again; the byte-order mark written first survives as a character,
            // which the sending helpers strip.
            requestBody = Encoding.UTF8.GetString(ms.ToArray());
            // The log shows the body with each occurrence of the OTP text replaced by six
            // asterisks, so the OTP itself is not logged.
            string sPlainText = sField.Replace(OTP, "******");

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Message Serialized");
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Request Message [" + sPlainText + "]");

            return requestBody;
        }

        /// <summary>
        /// Builds the same message as prepareSMSMessageRequest from the same SMSDefaultInfo
        /// entries, but with SMSText as the body and no database lookup.
        /// </summary>
        private string prepareManualSMSMessageRequest(ref ChannelHeader _header, FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo _mobileInfo, string languageCode, string SMSText)
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "prepareManualSMSMessageRequest";
            string requestBody = "";
            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Creating Manual SMS Request Message");

            // Get default SMS Header and Body Values //
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Getting default configuration");
            System.Collections.Specialized.NameValueCollection defaultSMSInfoConfig = System.Configuration.ConfigurationManager.GetSection("SMSDefaultInfo") as System.Collections.Specialized.NameValueCollection;

            // Populate Header
            FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELORHeader smsHeader = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELORHeader();
            smsHeader.MsgType = defaultSMSInfoConfig["MsgType"].ToString();
            smsHeader.ReqID = defaultSMSInfoConfig["ReqID"].ToString();
            smsHeader.ChSysID = defaultSMSInfoConfig["ChSysID"].ToString();
            smsHeader.FuncID = defaultSMSInfoConfig["FuncID"].ToString();
            smsHeader.UserID = defaultSMSInfoConfig["UserID"].ToString();

            smsHeader.TxnRef = "IVR" + base.generatedWELBELORMessageID();
            smsHeader.CorrTxnRef = defaultSMSInfoConfig["CorrTxnRef"].ToString();
            smsHeader.TxnDate = base.generateWELBELORTimeStamp();
            smsHeader.CustGrpID = defaultSMSInfoConfig["CustGrpID"].ToString();
            smsHeader.CustNIN = defaultSMSInfoConfig["CustNIN"].ToString();
            smsHeader.EntID = defaultSMSInfoConfig["EntID"].ToString();
            smsHeader.SysID = defaultSMSInfoConfig["SysID"].ToString();
            smsHeader.CustID = defaultSMSInfoConfig["CustID"].ToString();
            smsHeader.TxnStatus = defaultSMSInfoConfig["TxnStatus"].ToString();
            smsHeader.SessLang = defaultSMSInfoConfig["SessLang"].ToString();
            smsHeader.VerNo = defaultSMSInfoConfig["VerNo"].ToString();
            smsHeader.SessToken = defaultSMSInfoConfig["SessToken"].ToString();

            FENVIVIA.EAI.WELBELOR.Messaging.SMS.SEND_SMS_RQ smsRequest = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.SEND_SMS_RQ();
            // The locale entry is chosen by language as in prepareSMSMessageRequest; a language
            // with no entry throws.
            smsRequest.Locale = defaultSMSInfoConfig["Locale_" + languageCode].ToString();
            smsRequest.FromAddr = defaultSMSInfoConfig["FromAddr"].ToString();
            // Same destination format as the templated message: number followed by operator.
            smsRequest.ToAddr = _mobileInfo.Number + _mobileInfo.Operator;
            smsRequest.Encoding = defaultSMSInfoConfig["Encoding"].ToString();
            // The text is used verbatim, with no placeholder replacement.
            smsRequest.Body = SMSText;

            FENVIVIA.EAI.WELBELOR.Messaging.SMS.RequestBody smsRequestBody = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.RequestBody();
            smsRequestBody.sendSMSRequest = smsRequest;
           
            FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE smsRequestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE();
            smsRequestMessage.requestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.SMS.REQUEST_MESSAGE();
            smsRequestMessage.requestMessage.requestHeader = smsHeader;
            smsRequestMessage.requestMessage.requestBody = smsRequestBody;

            // Serialize Request //
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Serializing Message");
            FENVIVIA.EAI.Utilities.Utility utility = new FENVIVIA.EAI.Utilities.Utility();
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FENVIVIA.EAI.WELBELOR.Messaging.SMS.WELBELOR_MESSAGE));

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(ms, Encoding.UTF8);
            serializer.Serialize(writer, smsRequestMessage);

            requestBody = Encoding.UTF8.GetString(ms.ToArray());
            // The full text is logged as given.
            string sPlainText = SMSText;

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Message Serialized");
            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Request Message [" + sPlainText + "]");

            return requestBody;
        }

        #region TPIN/ATM Getters

        /// <summary>
        /// Maps a status code to text: 0 and 3 both give A, 1 gives Hot, 2 InActive and 4 Blocked;
        /// any other value, null included, gives UNKNOWN.
        /// </summary>
        private string mapTPINStatus(string tpinStatusCode)
        {
            string tpinStatus = "UNKNOWN";

            switch (tpinStatusCode)
            {
                case "0": tpinStatus = "A"; break;
                case "1": tpinStatus = "Hot"; break;
                case "2": tpinStatus = "InActive"; break;
                case "3": tpinStatus = "A"; break;
                case "4": tpinStatus = "Blocked"; break;
            }
            return tpinStatus;
        }


        /// <summary>
        /// Reads a customer's mobile number from AUBOIS through the function named in appSettings
        /// and splits it into number and operator; returns true whenever no exception occurred,
        /// with the outcome in _header.
        /// </summary>
        private bool getMobileNumberFromOIS(ref ChannelHeader _header,string CustomerId, ref FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo _mobileInfo)
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "getMobileNumberFromOIS";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            try
            {
                // AUBOISConnString and bAUBOISEncrypted are the base class's connection settings;
                // a new helper is made on each call.
                FENVIVIA.Core.DataBase.OledbSqlHelper auboisHelper = new FENVIVIA.Core.DataBase.OledbSqlHelper(AUBOISConnString, bAUBOISEncrypted, false, false);
                // Single quotes in the id are doubled so it stays one SQL string literal, and null
                // becomes an empty literal: A'B becomes 'A''B'.
                string sSQL = "SELECT " + System.Configuration.ConfigurationManager.AppSettings["WELBELOR_GET_MOBILE_NO_FUNC_NAME"] + "('" + (CustomerId ?? "").Replace("'", "''") + "') AS OUTPUT FROM DUAL";

                #region Logging

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Executing Query : " + sSQL);

                #endregion

                string sNumber = auboisHelper.getSingleValue(sSQL, "OUTPUT");

                #region Logging

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Query executed. Retrieving Values");
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Output [" + sNumber + "]");

                #endregion
                
                // An empty result is reported as OIS0001, and _mobileInfo is left as the caller
                // passed it.
                if (sNumber == "")
                {
                    #region Logging
                    FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "No Records Founds");
                    #endregion
                    
                    base.mapWELBELORError(ref _header, "OIS0001", "Mobile Number not found for Customer");
                }
                else
                {
                    if (sNumber.Length < 9)
                    {
                        // Fewer than 8 characters is treated the same as no number.
                        if (sNumber.Length < 8) // LESS THAN 8 //
                        {
                            #region Logging
                            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Output is not as per the specifications");
                            #endregion                          
                            
                            base.mapWELBELORError(ref _header,  "OIS0001", "Mobile Number not found for Customer");
                        }

                        // Exactly 8 characters: a number with no operator, reported as OISCC0001
                        // while _mobileInfo is still filled with the number.
                        if (sNumber.Length == 8) // NUMBER IS 8 //
                        {
                            _mobileInfo = new FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo();
                            _mobileInfo.Number = sNumber;
                            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Operator not available.");
                            base.mapWELBELORError(ref _header, "OISCC0001", "Operator not available.");
                        }

                    }
                    else
                    {
                        _mobileInfo = new FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileInfo();
                        // Nine or more characters: the last is the operator and the rest the
                        // number, so 123456789 gives Number 12345678 and Operator 9.
                        _mobileInfo.Number = sNumber.Substring(0, sNumber.Length-1);
                        _mobileInfo.Operator = sNumber.Substring(sNumber.Length - 1);
                        // Only this branch reports ProcessedOKError.
                        base.mapWELBELORError(ref _header, ProcessedOKError, ProcessedOKErrorDesc);
                    }
                }

                #region Logging Exit

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Existing Message**********");

                #endregion

                // True for every outcome above, including not found, so callers must read _header.
                return true;
            }
            catch (Exception ex)
            {
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                setExceptionError(ref _header);

                return false;
            }
            finally
            {
                                
            }
        }

       

        /// <summary>
        /// Runs the balance query from appSettings against AUBOIS and maps the query's own return
        /// code onto _header, passing back any customer id it returns.
        /// </summary>
        private bool getAccountBalanceFromOIS(ref ChannelHeader _header, string AccountNumber, ref string customerID)
        {
            string sClass = GetType().FullName.ToString();
            string sMethod = "getAccountBalanceFromOIS";
            // Cleared first so every failure path leaves an empty customer id.
            customerID = "";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            try
            {
                FENVIVIA.Core.DataBase.OledbSqlHelper auboisHelper = new FENVIVIA.Core.DataBase.OledbSqlHelper(AUBOISConnString, bAUBOISEncrypted, false, false);
                string sSQL = System.Configuration.ConfigurationManager.AppSettings["WELBELOR_GET_ACCOUNT_BALANCE_QUERY"].ToString();
                // !FIELD1! takes a new message id and !FIELD2! the account number with its quotes
                // doubled, as in getMobileNumberFromOIS.
                sSQL = sSQL.Replace("!FIELD1!", base.generatedWELBELORMessageID());
                sSQL = sSQL.Replace("!FIELD2!", (AccountNumber ?? "").Replace("'", "''"));

                #region Logging

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Executing Query : " + sSQL );

                #endregion

                string sOutStr = "";

                sOutStr = auboisHelper.getSingleValue(sSQL, "OUTPUT");

                #region Logging

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Query executed. Retrieving Values");
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Output [" + sOutStr + "]");

                #endregion
                // An empty result gets ExceptionError through mapFENVIVIAError and then falls
                // through to the exit log and the false at the end.
                if (sOutStr == "")
                {
                    #region Logging
                    FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "No Records Founds");
                    #endregion

                    base.mapFENVIVIAError(ref _header, ExceptionError, ExceptionErrorDesc);

                }
                else
                {
                    // The output is pipe-separated and needs at least six fields; for
                    // a|b|c|C|D|e|X the code is C, the description D and the customer id X.
                    string[] sFields = sOutStr.Split(new char[] { '|' });
                    if (sFields.Length < 6)
                    {
                        #region Logging
                        FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Output is not as per the specifications");
                        #endregion                          

                        // Too few fields is mapped as ExceptionError through mapWELBELORError and
                        // returns false straight away.
                        base.mapWELBELORError(ref _header, ExceptionError, ExceptionErrorDesc);

                        return false;
                    }

                    string sFunctionCallCode= sFields[3];
                    string sFunctionCallDesc = "";
                    

                    // A seventh field is optional; with exactly six fields the customer id stays
                    // empty.
                    if (sFields.Count() > 6) customerID = sFields[6];

                    sFunctionCallDesc = sFields[4];

                    // Whatever code the query returned is mapped, success or not, and the method
                    // returns true; callers judge the result from _header.
                    base.mapWELBELORError(ref _header, sFunctionCallCode, sFunctionCallDesc);

                    return true;
                 }

              

                #region Logging Exit

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Existing Message**********");

                #endregion

                // Reached only when the query returned an empty string.
                return false;
            }
            catch (Exception ex)
            {
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                setExceptionError(ref _header);

                return false;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Looks up an account's CIF through GET_CIF in AUBOIS; returns true with customerID set,
        /// or false with CC0001 or the exception error in _header.
        /// </summary>
        private bool getCIFFromAcctFromOIS(ref ChannelHeader _header, string AccountNumber, ref string customerID)
        {
            string sClass = GetType().FullName.ToString();
            // Log entries from this method appear under the name getCIFFromAcct.
            string sMethod = "getCIFFromAcct";
            customerID = "";

            #region Logging Entry

            FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "**********Entered Method**********");

            #endregion

            try
            {
                FENVIVIA.Core.DataBase.OledbSqlHelper auboisHelper = new FENVIVIA.Core.DataBase.OledbSqlHelper(AUBOISConnString, bAUBOISEncrypted, false, false);
                // The account number is quoted the same way as the customer id in
                // getMobileNumberFromOIS.
                string sSQL = "SELECT GET_CIF('" + (AccountNumber ?? "").Replace("'", "''") + "') AS OUTPUT FROM DUAL";

                #region Logging

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Executing Query : " + sSQL);

                #endregion

                string sOutStr = auboisHelper.getSingleValue(sSQL, "OUTPUT");

                #region Logging

                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Query executed. Retrieving Values");
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Output [" + sOutStr + "]");

                #endregion

                // An empty result means no CIF: CC0001 is mapped and false returned.
                if (sOutStr == "")
                {
                    #region Logging
                    FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "No Records Founds");
                    #endregion

                    base.mapWELBELORError(ref _header, "CC0001", "CIF not found");

                     return false;
                }

                // The whole output is taken as the CIF; on success _header is left as it was.
                customerID = sOutStr;

                return true;
            }
            catch (Exception ex)
            {
                FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                if (ex.InnerException != null) FENVIVIA.Core.Logger.logDebug(sClass, sMethod, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.LL_ERROR);
                setExceptionError(ref _header);

                return false;
            }
            finally
            {

            }
        }

       

        #endregion

        #endregion



    }
}
