/*
 * Runs a per-call WCF service whose operations take a channel header and a request DTO, call a
 * remote SOAP data service, and answer through the header's error fields and a response DTO. The
 * constructor reads configuration, opens a transaction log entry, creates the manager objects the
 * base class works with, and parses the incoming SOAP message into MessageXMLDictionary.
 * MobileUpdate passes through mobileUpdateHelper to prepareMobileUpdateRequest, which serializes
 * an XML message that the helper sends and then deserializes the reply. PayBill either hands the
 * work to the base transferPaymentHelper, or builds a BILL_PAYMENT_RQ for billPaymentHelper and
 * passes failed calls to SendToLocalSAF. Outcome codes travel in header.error, and later steps
 * read that field to decide what runs next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using FENVIVIA.Core;
using FENVIVIA.EAI.WELBELOR.BPE;

using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.Utilities;

using FENVIVIA.EAI.Translator.DTOs;
using FENVIVIA.EAI.Translator.MO;
using FENVIVIA.EAI.Translator.DelimitedConfig;
using FENVIVIA.EAI.Translator.DatabaseConfig;

using System.Collections.Specialized;
using System.Configuration;

using FENVIVIA.EAI.WELBELOR.ChannelProxy;

using FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate;
using FENVIVIA.EAI.WELBELOR.Messaging;
using FENVIVIA.EAI.WELBELOR.Messaging.BillPayment;

using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileUpdate;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment;

using FENVIVIA.EAI.Entity.Log;
using System.Xml.Linq;

using FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {
        /// <summary>
        /// Filled by the constructor from the raw incoming SOAP request through
        /// getMessageDTOFromSoap. Because the service is PerCall, this holds one request's values
        /// only.
        /// </summary>
        private Dictionary<string, string> MessageXMLDictionary;
        /// <summary>
        /// Created empty for each instance. Nothing in this class writes to it after construction.
        /// </summary>
        private Dictionary<string, FENVIVIA.EAI.Translator.DTOs.DTO> MsgDTODictionary;
        private XDocument ReqInternalMessage;
        private XDocument ResInternalMessage;

        /// <summary>
        /// Read outside the constructor's try block, so a missing "AUBOIS" connection string throws
        /// out of the constructor instead of being caught.
        /// </summary>
        private string AUBOISConnString;
        /// <summary>
        /// Convert.ToBoolean accepts only "True" or "False" in any letter case. Any other value, or
        /// a missing key, makes construction fail before the try block.
        /// </summary>
        private bool bAUBOISEncrypted;

        /// <summary>
        /// PerCall gives each service call its own instance, so the fields set here belong to a
        /// single request and are never shared between calls.
        /// </summary>
        public ChannelProxyService()
        {
            AUBOISConnString = System.Configuration.ConfigurationManager.ConnectionStrings["AUBOIS"].ToString();
            bAUBOISEncrypted = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["AUBOIS_Encrypted"].ToString());

            try
            {
                // Everything from this point is inside the try block. If any step throws, the rest
                // of the fields keep their default null values, and the operation methods later
                // use them as they are.
                MessageID = "";
                Logger.InitializeLogger();
                Logger.logDebug(this.GetType().FullName.ToString(), "Constructor", "**********Entered Method**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                // tranLog is the log record that PayBill later fills with a service code, adds
                // through TransactionLogger, masks and updates in its finally block.
                tranLog = new TransactionLog();
                tranLog.MESSAGE_ID = generateMessageID();
                // Every entry opened by this service is tagged with the module "CHANNEL".
                tranLog.MODULE_ID = "CHANNEL";

                this.MessageXMLDictionary = new Dictionary<string, string>();
                this.MsgDTODictionary = new Dictionary<string, FENVIVIA.EAI.Translator.DTOs.DTO>();

                this.ReqInternalMessage = new XDocument();
                this.ResInternalMessage = new XDocument();

                this._dtoManager = new DTOManager();
                this._dbmoManager = new DBMOManager();
                this._dmoManager = new DMOManager();

                this._moManager = new MOManager();
                // Reads the current WCF request message, so this requires
                // OperationContext.Current, which only exists while a call is running. The parsed
                // fields go into MessageXMLDictionary by reference.
                this._moManager.getMessageDTOFromSoap(OperationContext.Current.RequestContext.RequestMessage.ToString(), ref MessageXMLDictionary,"CC");
            }
            catch (Exception e)
            {
                // Failures here are written to the console only. The caller gets no signal that
                // construction was incomplete.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Formats the given integer into a fixed sentence, e.g. 5 returns "You entered: 5".
        /// </summary>
        public string GetData(int value)
        {
            return string.Format("You entered: {0}", value);
        }
        /// <summary>
        /// Changes the same object it receives and returns it. When BoolValue is true, "Suffix" is
        /// appended to StringValue, e.g. "abc" becomes "abcSuffix". When it is false, the object
        /// comes back unchanged.
        /// </summary>
        public CompositeType GetDataUsingDataContract(CompositeType composite)
        {
            if (composite == null)
            {
                throw new ArgumentNullException("composite");
            }
            if (composite.BoolValue)
            {
                composite.StringValue += "Suffix";
            }
            return composite;
        }

        /// <summary>
        /// Answers a mobile number change. Response.Status is "True" or "False", and the detailed
        /// outcome is left in header.error by mobileUpdateHelper or by the exception mapping.
        /// </summary>
        public void MobileUpdate(ref ChannelHeader header, UpdateMobileRequestDTO Request, out UpdateMobileResponseDTO Response)
        {
            string sClass = this.GetType().FullName.ToString();
            string sMethod = "MobileUpdate";

            Logger.logDebug(sClass, sMethod, "**********Entered Method**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

            FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE welbelorRequestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE();

            // Response is assigned before anything can throw, so the out parameter always has a
            // value, even when the method returns from the catch block.
            Response = new UpdateMobileResponseDTO();

            String sMobileUpdateCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_MOBILE_UPDATE"];


            Logger.logDebug(sClass, sMethod, "Processing Header", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
            // processHeader runs outside both try blocks, so an exception from it leaves this
            // method and reaches the WCF caller directly.
            processHeader(ref header);

            Logger.logDebug(sClass, sMethod, "Processing Message", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
       
            // The inner catch maps the error and returns. The outer catch therefore only sees
            // exceptions raised while that mapping is running.
            try
            {
                try
                {
                    MobileInfo mobileInfo = new MobileInfo();
                    mobileInfo.Number = Request.Number;
                    mobileInfo.Operator = Request.Operator;
                    // header.CustomerID is copied from the request here because
                    // prepareMobileUpdateRequest reads it for both CustNIN and CustID.
                    header.CustomerID = Request.CustomerID;

                    bool bResult;
                    // A false result leaves whatever error the helper wrote into the header. The
                    // helper may also return false without touching the header when the reply has
                    // no message or no header.
                    bResult = mobileUpdateHelper(ref header, mobileInfo);

                    if (bResult == false)
                    {
                        _moManager.setFieldValue("IntMobileUpdateStatus", "Not Successfully Updated");
                        Logger.logDebug(sClass, sMethod, "Mobile # : " + Request.Number + " was not successfully updated.", Logger.LOGLEVEL.LOGLEVEL_ERROR);                    
                        Response.Status = "False";
                    }
                    else
                    {
                        _moManager.setFieldValue("IntMobileUpdateStatus", "Successfully Updated");
                        Logger.logDebug(sClass, sMethod, "Mobile # : " + Request.Number + " was successfully updated.", Logger.LOGLEVEL.LOGLEVEL_ERROR);
                        Response.Status = "True";
                        // setOK runs only on the success branch, so a failed update keeps the
                        // helper's error in the header.
                        setOK(ref header);
                    }
                }
                catch (Exception ex)
                {
                    // A null Request, or any other failure while building MobileInfo or calling
                    // the helper, ends here with ExceptionError and the exception text in the
                    // header. Response.Status then stays unset.
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }
            }
            catch (Exception nEx)
            {
                Logger.logDebug(sClass, sMethod, "Exception: " + nEx.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                if (nEx.InnerException != null)
                    Logger.logDebug(sClass, sMethod, "Exception: " + nEx.InnerException.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                //Map with Appropriate errors found in the welbelor.config file.
                setExceptionError(ref header);
            }
            finally
            {
                
                Logger.logDebug(sClass, sMethod, "**********Existing Message**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
            }
        }

        /// <summary>
        /// Sends the mobile update to the remote DataServiceSoap service and returns true only when
        /// the reply's Return.Code equals WELBELORProcessedOK. On success it writes
        /// ProcessedOKError into the header, and on a bad code or an exception it calls
        /// setExceptionError.
        /// </summary>
        private bool mobileUpdateHelper(ref ChannelHeader _header, MobileInfo _mobileInfo)
        {
            string sClass = this.GetType().FullName.ToString();
            string sMethod = "mobileUpdateHelper";
            string sRequest = "";
            bool bHelperResult = true;

            Logger.logDebug(sClass, sMethod, "**********Entered Method**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
            

            // Declared outside the try block so that the finally block can Abort the client on
            // every path, including the early returns that skip Close.
            DataServiceSoapClient objSoapClient = null;
            try
            {
                Logger.logDebug(sClass, sMethod, "####################################################### 0 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
 
                // The endpoint configuration name comes from the AUBSMSSERVICE_BINDING app
                // setting. If the key is missing, ToString throws and the catch block handles it.
                objSoapClient = new DataServiceSoapClient(ConfigurationManager.AppSettings["AUBSMSSERVICE_BINDING"].ToString());
                Logger.logDebug(sClass, sMethod, "Calling Service [DataServiceSoap] [ProcessRequestString]", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                sRequest = prepareMobileUpdateRequest(ref _header, _mobileInfo);
                // prepareMobileUpdateRequest decodes the UTF-8 byte order mark that XmlTextWriter
                // writes for Encoding.UTF8 as a leading U+FEFF character. This Substring drops
                // that character so the request starts at "<". An empty string would throw here
                // and be caught below.
                sRequest = sRequest.Substring(1);

                Logger.logDebug(sClass, sMethod, "####################################################### 1 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                Logger.logDebug(sClass, sMethod, this.PrettyPrint(sRequest), Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                Utility nUtil = new Utility();

                Logger.logDebug(sClass, sMethod, "####################################################### 2 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                // Sends the XML text and receives the reply as a string. A fault or timeout goes
                // to the catch block, which returns false.
                string sResponse = objSoapClient.ProcessRequestString(sRequest);

                Logger.logDebug(sClass, sMethod, "####################################################### 3 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                Logger.logDebug(sClass, sMethod, "Response [" + this.PrettyPrint(sResponse) + "]", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                Logger.logDebug(sClass, sMethod, "####################################################### 4 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE welbelorResponseMessage = new FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE();

                Logger.logDebug(sClass, sMethod, "####################################################### 5 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                // The reply is read into the same MobileUpdate WELBELOR_MESSAGE type that was
                // sent. The explicit cast below throws InvalidCastException if the deserializer
                // returns a different type.
                object desMessage = nUtil.DeSerializeXMLAsObject(welbelorResponseMessage.GetType(), sResponse);

                Logger.logDebug(sClass, sMethod, "####################################################### 6 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                welbelorResponseMessage = (FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE)desMessage;
                string ResponseCode="";
                string ResponseDesc="";

                Logger.logDebug(sClass, sMethod, "####################################################### 7 " + ResponseCode + " : " + ResponseDesc, Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                Logger.logDebug(sClass, sMethod, "####################################################### 8 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                // Each missing level of the reply makes the method return false without setting a
                // header error. A missing Return element instead leaves both codes empty, and that
                // empty code is then compared like any other.
                if (welbelorResponseMessage != null)
                {
                    if (welbelorResponseMessage.responseMessage != null)
                    {
                        if (welbelorResponseMessage.responseMessage.responseHeader != null)
                        {
                            if (welbelorResponseMessage.responseMessage.responseHeader.Return != null)
                            {
                                ResponseCode = welbelorResponseMessage.responseMessage.responseHeader.Return.Code;
                                ResponseDesc = welbelorResponseMessage.responseMessage.responseHeader.Return.Desc;

                            }
                        }
                        else
                        {
                            return false;

                        }
                    }
                    else
                    {
                        return false;

                    }
                }
                else
                {
                    return false;

                }
                // Close runs only after a parsed reply. The finally block's Abort then also runs
                // on this path.
                objSoapClient.Close();

                // Only an exact, case-sensitive string match counts as success. Any other code,
                // including one with a description, takes the setExceptionError branch, and the
                // remote code itself is not copied into the header.
                if (ResponseCode == WELBELORProcessedOK)
                {
                    mapWELBELORError(ref _header, ProcessedOKError, ProcessedOKErrorDesc);
                    Logger.logDebug(sClass, sMethod, "**********Existing Message**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    return true;
                }
                else
                {
                    setExceptionError(ref _header);
                    Logger.logDebug(sClass, sMethod, "**********Existing Message**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    return false;
                }
            }
            catch (Exception nEx)
            {
                Logger.logDebug(sClass, sMethod, "Exception: " + nEx.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                if (nEx.InnerException != null)
                    Logger.logDebug(sClass, sMethod, "Exception: " + nEx.InnerException.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                //Map with Appropriate errors found in the welbelor.config file.
                setExceptionError(ref _header);
                return false;
            }
            finally
            {
                // Abort runs on every path. It releases the channel when a return or an exception
                // skipped Close.
                if (objSoapClient != null) objSoapClient.Abort();
            }

        }

        /// <summary>
        /// Builds the mobile update message and returns it serialized as UTF-8 XML text. The header
        /// values come from the ChangeMobileInfo config section, and the customer and mobile fields
        /// come from the call.
        /// </summary>
        private string prepareMobileUpdateRequest(ref ChannelHeader _header, MobileInfo _mobileInfo)
        {
            string sClass = this.GetType().FullName.ToString();
            string sMethod = "prepareMobileUpdateRequest";
            string sMobileRequest = "";
            Logger.logDebug(sClass, sMethod, "**********Entered Method**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

            //Reading the ChangeMobileInfo configuration section
            NameValueCollection appSettingConfig = ConfigurationManager.GetSection("ChangeMobileInfo") as NameValueCollection;

            //Creating Request Header
            FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELORRequestHeader welbelorRequestHeader = new FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELORRequestHeader();
            // ChangeMobileInfo must exist as a NameValueCollection section, and each key read here
            // must be present. A missing section or key makes ToString throw, and
            // mobileUpdateHelper's catch block handles it.
            welbelorRequestHeader.MsgType = appSettingConfig["MsgType"].ToString();
            welbelorRequestHeader.ReqID = appSettingConfig["ReqID"].ToString();
            welbelorRequestHeader.ChSysID = appSettingConfig["ChSysID"].ToString();
            welbelorRequestHeader.FuncID = appSettingConfig["FuncID"].ToString();
            welbelorRequestHeader.UserID = appSettingConfig["UserID"].ToString();
            // TxnRef is the literal prefix "IVR" followed by a new id from
            // generatedWELBELORMessageID, so every request gets a fresh reference.
            welbelorRequestHeader.TxnRef = "IVR" + generatedWELBELORMessageID();
            welbelorRequestHeader.CorrTxnRef = appSettingConfig["CorrTxnRef"].ToString();
            // TxnDate is stamped when the request is built, not when it is sent.
            welbelorRequestHeader.TxnDate = generateWELBELORTimeStamp();
            // CustNIN and CustID both carry header.CustomerID, which MobileUpdate set from
            // Request.CustomerID.
            welbelorRequestHeader.CustNIN = _header.CustomerID;
            welbelorRequestHeader.EntID = appSettingConfig["EntID"].ToString();
            welbelorRequestHeader.SysID = appSettingConfig["SysID"].ToString();
            welbelorRequestHeader.CustID = _header.CustomerID;
            welbelorRequestHeader.ProcessEntID = appSettingConfig["ProcessEntID"].ToString();
            welbelorRequestHeader.OrigEntID = appSettingConfig["OrigEntID"].ToString();
            welbelorRequestHeader.TxnStatus = appSettingConfig["TxnStatus"].ToString();
            welbelorRequestHeader.SessLang = appSettingConfig["SessLang"].ToString();
            welbelorRequestHeader.VerNo = appSettingConfig["VerNo"].ToString();
            welbelorRequestHeader.SessToken = appSettingConfig["SessToken"].ToString();

            //Creating Request Body
            CUST_UPDATE_DET_RQ sendRequest = new CUST_UPDATE_DET_RQ();
            // The body carries only the new mobile number and its operator, both taken from
            // MobileInfo.
            sendRequest.Customer = new customer();
            sendRequest.Customer.Mobile = _mobileInfo.Number;
            sendRequest.Customer.Provider = _mobileInfo.Operator;

            MobileUpdateRequestBody welbelorRequestBody = new MobileUpdateRequestBody();
            welbelorRequestBody.sendRequest = sendRequest;

            //Creating WELBELOR Message
            FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE welbelorRequestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE();
            welbelorRequestMessage.requestMessage = new FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.REQUEST_MESSAGE();
            welbelorRequestMessage.requestMessage.requestHeader = welbelorRequestHeader;
            welbelorRequestMessage.requestMessage.requestBody = welbelorRequestBody;


            /*
             * SERIALIZING
             */

            Utility nUtil = new Utility();

                // The serializer writes the whole WELBELOR_MESSAGE graph, from requestMessage down
                // to requestHeader and requestBody.
                XmlSerializer ser = new XmlSerializer(typeof(FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate.WELBELOR_MESSAGE));
                MemoryStream stream = new MemoryStream();
                // XmlTextWriter with Encoding.UTF8 writes the UTF-8 byte order mark before the
                // XML. This is the leading character that mobileUpdateHelper removes.
                XmlWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                ser.Serialize(writer, welbelorRequestMessage);

                // ToArray copies every byte written to the stream, byte order mark included, and
                // GetString keeps that mark as the first character.
                sMobileRequest = System.Text.Encoding.UTF8.GetString(stream.ToArray());
            return sMobileRequest;
        }

        /// <summary>
        /// Pays a bill along one of two paths. UtilityService "01" goes to the base
        /// transferPaymentHelper. Any other value builds a BILL_PAYMENT_RQ for billPaymentHelper,
        /// sends failures to SendToLocalSAF, and then updates the customer's limit and the
        /// transaction log.
        /// </summary>
        public void PayBill(ref FENVIVIA.EAI.WELBELOR.Entity.ChannelHeader header, BillPaymentRequestDTO BillPaymentRequest, out BillPaymentResponseDTO BillPaymentResponse)
        {
            string sClass = this.GetType().FullName.ToString();
            string sMethod = "PayBillOnline";

            Logger.logDebug(sClass, sMethod, "**********Entered Method**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
            // Created first so the out parameter has a value on every return. On the early
            // exception return it stays this empty DTO.
            BillPaymentResponse = new BillPaymentResponseDTO();

            FENVIVIA.EAI.Log.TransactionLogger log = new FENVIVIA.EAI.Log.TransactionLogger();

            String sPayBill = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_PAY_BILL"];

            Logger.logDebug(sClass, sMethod, "Processing Message", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

            string sSafStatus = "";

            // These setFieldValue calls run before any try block, so a null BillPaymentRequest
            // throws out of the method unhandled.
            _moManager.setFieldValue("IntFromAccount", BillPaymentRequest.FromAccount);
            _moManager.setFieldValue("IntDebitAmount", BillPaymentRequest.FromAmount);
            _moManager.setFieldValue("IntToAccount", BillPaymentRequest.ToAccount);
            _moManager.setFieldValue("IntTransferCurrency", BillPaymentRequest.FromCurrency);
            _moManager.setFieldValue("IntCreditAmount", BillPaymentRequest.ToAmount);
            // The credit side is given FromCurrency, not a currency of its own. This method uses a
            // single currency for both the debit and the credit side.
            _moManager.setFieldValue("IntCreditCurrency", BillPaymentRequest.FromCurrency);
            _moManager.setFieldValue("IntKWDAmount", BillPaymentRequest.TransferAmount);
            // Charges are fixed at "0.000" for both paths, matching CrgAmt in the request built
            // below.
            _moManager.setFieldValue("IntChargesAmount", "0.000");
            _moManager.setFieldValue("IntDescription", BillPaymentRequest.Description);


            try
            {
                // Only the exact string "01" takes this path. Because it returns from inside this
                // first try block, the second block's finally, which masks and updates tranLog and
                // calls freeResources, never runs for it.
                if (BillPaymentRequest.UtilityService == "01")
                {
                    //Confirmation
                    Logger.logDebug(sClass, sMethod, "####################################################### NON CREDIT CARD PAYMENT ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    // Passes false as the second argument and reads the outcome afterwards from
                    // header.error.ErrorCode.
                    base.transferPaymentHelper(ref header,false);

                    // The limit is updated only when the transfer left ProcessedOKError in the
                    // header. The result of updateCustomerLimitHelper does not change the
                    // response.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        Logger.logDebug(sClass, sMethod, "####################################################### UPDATING NON CC PAYMENT LIMIT ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                        string CIFNumber = _moManager.getFieldValue("IntCIF");
                        string TransferAmount = _moManager.getFieldValue("IntTransferAmount");
                        string Segment = _moManager.getFieldValue("IntMarketSegmentCode");
                        string LimitKey = prepareTransfLimitKey(header.ChannelID, sPayBill, Segment);
                        bool bConfirmation = updateCustomerLimitHelper(ref header, CIFNumber, sPayBill, TransferAmount);
                    }

                    // The response is built from the service code sPayBill and "CC", not from the
                    // fields of BillPaymentRequest.
                    BillPaymentResponse = (BillPaymentResponseDTO)prepareChannelProxyResponse(typeof(BillPaymentResponseDTO), sPayBill, "CC");

                    return;
                }
            }
            catch (Exception nEx)
            {
                Logger.logDebug(sClass, sMethod, "Exception: " + nEx.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                if (nEx.InnerException != null)
                    Logger.logDebug(sClass, sMethod, "Exception: " + nEx.InnerException.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                //Map with Appropriate errors found in the welbelor.config file.
                setExceptionError(ref header);
                // After an exception on the "01" path the method returns here. BillPaymentResponse
                // stays the empty DTO, and the header holds the mapped exception error.
                return;
            }

            try
            {
                Utility nUtil = new Utility();

                // SERVICE_CODE is set before addtoTranLog so the log entry is written with the
                // bill payment service code.
                tranLog.SERVICE_CODE = sPayBill;
                // parseChannelProxyRequest runs before the amounts below are reset, so the "Int"
                // fields set here replace whatever it filled.
                parseChannelProxyRequest(sPayBill, "CC");

                log.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                //Formatting Amounts for FNS
                Logger.logDebug(sClass, sMethod, "####################################################### FORMATTING FNS AMOUNTS ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                string _fromAmount = BillPaymentRequest.FromAmount;
                string _toAmount = BillPaymentRequest.ToAmount;

                // IntSAFLogAmt is given the debit amount, and the debit and credit fields are set
                // again from the raw request strings without any conversion.
                _moManager.setFieldValue("IntSAFLogAmt", _fromAmount);
                _moManager.setFieldValue("IntDebitAmount", _fromAmount);
                _moManager.setFieldValue("IntCreditAmount", _toAmount);

                try
                {

                    //Construct request
                    Logger.logDebug(sClass, sMethod, "####################################################### CONSTRUCTING REQUEST ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                    // The card type is looked up from the unmasked UtilityNumber. Only the exact
                    // value "PREPAID" selects the prepaid company and service, and every other
                    // result, including empty, is treated as a credit card.
                    string strCardType = getCardType(BillPaymentRequest.UtilityNumber);


                    //Creating Request Body
                    FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.BILL_PAYMENT_RQ request = new BILL_PAYMENT_RQ();

                    // SubscriptionNumber and Nickname receive the masked form of UtilityNumber
                    // from getMaskCardNumber, so the unmasked number is not placed in these
                    // fields.
                    request.SubscriptionNumber = nUtil.getMaskCardNumber(BillPaymentRequest.UtilityNumber);

                    if (strCardType.Equals("PREPAID"))
                    {
                        request.Company = "PREPAID_CARD";
                        request.Service = "PC_PAYMENT";
                        Logger.logDebug(sClass, sMethod, "####################################################### PREPAID  ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    }
                    else
                    {
                        request.Company = "CREDIT_CARD";
                        request.Service = "CC_PAYMENT";
                        Logger.logDebug(sClass, sMethod, "####################################################### NOT PREPAID ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    }

                    Logger.logDebug(sClass, sMethod, "####################################################### CREATING REQUEST OBJECTS ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                    // PayType and PayeeId identify the payer. PayeeId is the CIF number from the
                    // request, which is also copied into header.CustomerID before the call.
                    request.PayType = "A";
                    request.PayeeId = BillPaymentRequest.CIFNumber;
                    request.Nickname = nUtil.getMaskCardNumber(BillPaymentRequest.UtilityNumber); //Future Proofing
                    request.SessionId = header.SessionId;
                    request.BillInfo = new FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.BillInfo();
                    // ".000" is appended as text, so an amount of "25" is sent as "25.000". The
                    // request amounts are therefore expected to be whole numbers without a decimal
                    // part.
                    request.BillInfo.Amt = BillPaymentRequest.TransferAmount + ".000";
                    request.BillInfo.CcyCode = BillPaymentRequest.FromCurrency;
                    request.CrgAmt = "0.000";
                    // Charge, from-account and to-account currencies all use FromCurrency,
                    // together with the fixed exchange rate of 1.0000000 below.
                    request.CrgCcy = BillPaymentRequest.FromCurrency;
                    request.FromAcc = new FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.FromAccReq();
                    request.FromAcc.No = BillPaymentRequest.FromAccount;
                    request.FromAccAmt = BillPaymentRequest.FromAmount + ".000";
                    request.FromAccCcyCode = BillPaymentRequest.FromCurrency;
                    request.Narrations = new FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.Narrations();
                    request.Narrations.Narr = BillPaymentRequest.Description;
                    request.ToAccAmt = BillPaymentRequest.ToAmount + ".000";
                    request.ToAccCcyCode = BillPaymentRequest.FromCurrency;

                    // This id is generated once and passed to SendToLocalSAF on failure, so a
                    // stored entry carries the same UniqueMsgId that was sent to the service.
                    request.UniqueMsgId = generatedWELBELORMessageID();

                    //Temporarily changed to bypass error in SAFService
                    request.EchRate = "1.0000000";

                    //Request Call
                    Logger.logDebug(sClass, sMethod, "####################################################### CALLING HELPER ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    header.CustomerID = BillPaymentRequest.CIFNumber;
                    BILL_PAYMENT_RS rs;
                    // billPaymentHelper returns false either with the remote error code copied
                    // into the header or after setExceptionError when the call threw. The check
                    // below uses that difference.
                    if (billPaymentHelper(ref header, request, out rs))
                    {
                        Logger.logDebug(sClass, sMethod, "####################################################### SUCCESSFULLY EXECUTED ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        setOK(ref header);
                    }
                    else
                    {
                        Logger.logDebug(sClass, sMethod, "####################################################### FAILED ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                        // SendToLocalSAF runs for every failed call. If it throws, the inner catch
                        // sets the exception error, and the response below is never prepared.
                        SendToLocalSAF(ref header, BillPaymentRequest, request.UniqueMsgId);
                        Logger.logDebug(sClass, sMethod, "####################################################### Transaction has been sent to SAF.", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                        // Only a payment that did not reach the bus is answered OK; one that the bus refused keeps its error.
                        if (header.error.ErrorCode.Equals(ExceptionError))
                            setOK(ref header);
                    }

                    // This check reads the header as either branch above left it. The limit is
                    // therefore also updated on the SAF path whenever that branch's setOK leaves
                    // ProcessedOKError.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        Logger.logDebug(sClass, sMethod, "####################################################### UPDATING LIMIT ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                        string CIFNumber = _moManager.getFieldValue("IntCIF");
                        string TransferAmount = _moManager.getFieldValue("IntTransferAmount");
                        string Segment = _moManager.getFieldValue("IntMarketSegmentCode");
                        string LimitKey = prepareTransfLimitKey(header.ChannelID, sPayBill, Segment);
                        bool bConfirmation = updateCustomerLimitHelper(ref header, CIFNumber, sPayBill, TransferAmount);
                    }

                    // The base response comes from prepareChannelProxyResponse. The amounts from
                    // rs below then overwrite its Charges, FromAmount and ToAmount.
                    BillPaymentResponse = (BillPaymentResponseDTO)prepareChannelProxyResponse(typeof(BillPaymentResponseDTO), sPayBill, "CC");

                    Logger.logDebug(sClass, sMethod, "####################################################### SENDING RESPONSE ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                    // AccountBalance is always returned empty from this path.
                    BillPaymentResponse.AccountBalance = "";
                    // When the helper threw, rs is still the new BILL_PAYMENT_RS created at its
                    // start, not null, so these branches read that object. rs is null only when
                    // the reply body's getResponse was null.
                    if (rs != null)
                    {
                        Logger.logDebug(sClass, sMethod, "####################################################### 1 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                        if (rs.Crg != null)
                        {
                            BillPaymentResponse.Charges = rs.Crg.Amt;
                            Logger.logDebug(sClass, sMethod, "####################################################### 2 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        }
                        else
                        {
                            BillPaymentResponse.Charges = "";
                            Logger.logDebug(sClass, sMethod, "####################################################### 3 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        }

                        if (rs.FromAcc != null)
                        {
                            BillPaymentResponse.FromAmount = rs.FromAcc.Amt;
                            Logger.logDebug(sClass, sMethod, "####################################################### 4 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        }
                        else
                        {
                            BillPaymentResponse.FromAmount = "";
                            Logger.logDebug(sClass, sMethod, "####################################################### 5 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        }

                        if (rs.Cr != null)
                        {
                            BillPaymentResponse.ToAmount = rs.Cr.Amt;
                            Logger.logDebug(sClass, sMethod, "####################################################### 6 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        }
                        else
                        {
                            BillPaymentResponse.ToAmount = "";
                            Logger.logDebug(sClass, sMethod, "####################################################### 7 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                        }
                    }


                }
                catch (Exception nEx)
                {
                    Logger.logDebug(sClass, sMethod, "Exception: " + nEx.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                    if (nEx.InnerException != null)
                        Logger.logDebug(sClass, sMethod, "Exception: " + nEx.InnerException.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                    //Map with Appropriate errors found in the welbelor.config file.
                    setExceptionError(ref header);
                }
            }
            catch (Exception nEx)
            {
                Logger.logDebug(sClass, sMethod, "Exception: " + nEx.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                if (nEx.InnerException != null)
                    Logger.logDebug(sClass, sMethod, "Exception: " + nEx.InnerException.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                //Map with Appropriate errors found in the welbelor.config file.
                setExceptionError(ref header);
            }
            finally
            {
                // The finally block masks the three card numbers in tranLog before it is written,
                // so the update never stores them unmasked.
                Utility nUtil = new Utility();
                tranLog.CONSUMER_NUMBER = nUtil.getMaskCardNumber(tranLog.CONSUMER_NUMBER);
                tranLog.CREDIT_CARD_NUMBER = nUtil.getMaskCardNumber(tranLog.CREDIT_CARD_NUMBER);
                tranLog.DEBIT_CARD_NUMBER = nUtil.getMaskCardNumber(tranLog.DEBIT_CARD_NUMBER);

                // The update is written from _dtoManager's message elements, while the earlier
                // addtoTranLog used _moManager's.
                log.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                log = null;

                // freeResources runs last, after the log has been written. It runs on the success
                // path, the failure path and the exception path of this block.
                freeResources();

                Logger.logDebug(sClass, sMethod, "**********Existing Message**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
            }

            return;
        }

        /// <summary>
        /// Sends the bill payment request and returns true only when Return.Code equals
        /// WELBELORProcessedOK. rs receives the reply's response body on both outcomes when the
        /// reply parses, and it stays a new empty BILL_PAYMENT_RS when anything throws first.
        /// </summary>
        private bool billPaymentHelper(ref ChannelHeader _header, BILL_PAYMENT_RQ request, out BILL_PAYMENT_RS rs)
        {
            string sClass = this.GetType().FullName.ToString();
            string sMethod = "billPaymentHelper";
            string sRequest = "";
            bool bHelperResult = true;
            // rs is assigned at once so the out parameter has a value even when an exception leads
            // to the catch block.
            rs = new BILL_PAYMENT_RS();
            Logger.logDebug(sClass, sMethod, "**********Entered Method**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

            DataServiceSoapClient objSoapClient = null;
            try
            {
                Logger.logDebug(sClass, sMethod, "####################################################### 0 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                // This uses the same AUBSMSSERVICE_BINDING endpoint setting as mobileUpdateHelper,
                // and a new client is created for every call.
                objSoapClient = new DataServiceSoapClient(ConfigurationManager.AppSettings["AUBSMSSERVICE_BINDING"].ToString());
                Logger.logDebug(sClass, sMethod, "Calling Service [DataServiceSoap] [ProcessRequestString]", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                sRequest = prepareBillPaymentRequest(ref _header, request);
                // Drops the first character of the serialized request in the same way
                // mobileUpdateHelper does. An empty string throws here and goes to the catch
                // block.
                sRequest = sRequest.Substring(1);


                Logger.logDebug(sClass, sMethod, "####################################################### 1 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                Logger.logDebug(sClass, sMethod, this.PrettyPrint(sRequest), Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                Utility nUtil = new Utility();

                Logger.logDebug(sClass, sMethod, "####################################################### 2 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                string sResponse = objSoapClient.ProcessRequestString(sRequest);

                Logger.logDebug(sClass, sMethod, "####################################################### 3 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                Logger.logDebug(sClass, sMethod, "Response [" + this.PrettyPrint(sResponse) + "]", Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                Logger.logDebug(sClass, sMethod, "####################################################### 4 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.WELBELOR_MESSAGE welbelorResponseMessage = new FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.WELBELOR_MESSAGE();

                Logger.logDebug(sClass, sMethod, "####################################################### 5 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                // The reply is read as the BillPayment WELBELOR_MESSAGE type and cast explicitly.
                // A different type returned by the deserializer throws and is caught below.
                object desMessage = nUtil.DeSerializeXMLAsObject(welbelorResponseMessage.GetType(), sResponse);

                Logger.logDebug(sClass, sMethod, "####################################################### 6 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                welbelorResponseMessage = (FENVIVIA.EAI.WELBELOR.Messaging.BillPayment.WELBELOR_MESSAGE)desMessage;
                string ResponseCode = "";
                string ResponseDesc = "";

                Logger.logDebug(sClass, sMethod, "####################################################### 7 " + ResponseCode + " : " + ResponseDesc, Logger.LOGLEVEL.LOGLEVEL_DEBUG);

                Logger.logDebug(sClass, sMethod, "####################################################### 8 ", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                
                // The code has no null checks on this chain, so a reply without responseMessage,
                // responseHeader or Return throws a NullReferenceException. The catch block then
                // maps that to the exception error.
                ResponseCode = welbelorResponseMessage.responseMessage.responseHeader.Return.Code;
                ResponseDesc = welbelorResponseMessage.responseMessage.responseHeader.Return.Desc;
                // rs is taken before the response code is checked, so PayBill sees the remote body
                // even when the payment was refused.
                rs = welbelorResponseMessage.responseMessage.responseBody.getResponse;

                objSoapClient.Close();

                // On a refusal the remote code and description are copied into the header as they
                // are. PayBill relies on this to tell a refused payment from one that threw.
                if (ResponseCode != WELBELORProcessedOK)
                {
                    _header.error.ErrorCode = ResponseCode;
                    _header.error.ErrorDescription = ResponseDesc;
                    return false;
                    
                }
                else
                {
                    setOK(ref _header);
                    Logger.logDebug(sClass, sMethod, "**********Existing Message**********", Logger.LOGLEVEL.LOGLEVEL_DEBUG);
                    return true;
                }

            }
            catch (Exception nEx)
            {
                Logger.logDebug(sClass, sMethod, "Exception: " + nEx.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                if (nEx.InnerException != null)
                    Logger.logDebug(sClass, sMethod, "Exception: " + nEx.InnerException.Message.ToString(), Logger.LOGLEVEL.LOGLEVEL_ERROR);

                //Map with Appropriate errors found in the welbelor.config file.
                setExceptionError(ref _header);
                return false;
            }
            finally
            {
                // Abort runs after every path: the Close on success, the early return on refusal,
                // and the exception path where Close was skipped.
                if (objSoapClient != null) objSoapClient.Abort();
            }
        }

    }
}
