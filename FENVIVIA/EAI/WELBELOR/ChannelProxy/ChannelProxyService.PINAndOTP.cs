/*
 * Handles channel requests for telephone PINs and one-time passwords: checking whether a card may
 * get a PIN, updating stored PIN information, checking PIN history, and reading, generating and
 * verifying OTPs through the OTP management web service. Every method follows the same steps:
 * generate a message ID, process the header, fill the request through a process…DTO helper given a
 * configured service code, insert the shared tranLog row, do the work, and update that same row in
 * finally. Results reach the caller mostly through the ref ChannelHeader, whose error is set by
 * mapFENVIVIAError or setExceptionError, not through return values. Customer rows move between
 * statuses (OTP generated, OTP verified, PIN), with the old and new status logged around each
 * change.
 */
using System;
using System.Configuration;

using FENVIVIA.Core;
using FENVIVIA.EAI.Utilities;
using FENVIVIA.EAI.Entity.Log;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.Translator;
using FENVIVIA.Core.DataBase;

using FENVIVIA.EAI.WELBELOR.Messaging;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService 
    {
        /// <summary>
        /// Looks up the card, returns its CIF in the response, and on the ATM network channel also
        /// rejects cards that checkIfTPINGenAllowed refuses or that belong to joint accounts.
        /// </summary>
        public void CheckIfCardEligibleForPINGen(ref ChannelHeader header, CardElegibleForPINGenRequsetDTO CardElegibleRequest, out CardElegibleForPINGenResponseDTO CardElegibleResponse)
        {
            string _class = this.GetType().FullName.ToString();
            string _method = "CheckIfCardEligibleForPINGen";
            Logger.logDebug(_class, _method, "**********Entered Method**********", Logger.LOGLEVEL.INFO);
            // tranLog is an instance field shared by every method here, so each one replaces it at
            // entry before the DTO helper fills it.
            tranLog = new TransactionLog();
            TransactionLogger _tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string _messageID = "";
            // The response is created before the try so that the out parameter is assigned on
            // every path, including early returns and exceptions, where CustomerID stays unset.
            CardElegibleResponse = new CardElegibleForPINGenResponseDTO();
            try
            {
                _messageID = generateMessageID();
                processHeader(ref header);
                // The service code comes from app settings; if the key is absent, null is passed
                // on.
                processCardForPINGenReqDTO(ref header, ref CardElegibleRequest, ConfigurationManager.AppSettings["SERVICECODE_CHECK_IF_CARD_ELG_PIN_GEN"]);
                Logger.logDebug(_class, _method, "Adding to TranLog", Logger.LOGLEVEL.DEBUG);
                // The row is inserted before the card lookup, so the update in finally always has
                // a row to write to, even when the lookup fails.
                _tranLogger.addtoTranLog(ref tranLog);

                String _cif = "";
                String _corporateFlag = "";
                String _remedialFlag = "";
                // The card number goes into the _moManager field set rather than a parameter, and
                // the joint-account flag is read back from the same field set after the lookup.
                _moManager.setFieldValue("IntCardNumber", CardElegibleRequest.DebitCard);

                // The helper fills the three ref strings. On false, this method returns without
                // mapping an error of its own, so the header stays as the helper left it, and
                // finally still updates the log.
                if (!validateCardForTPINHelper(ref header, ref _cif, ref _corporateFlag, ref _remedialFlag))
                {
                    Logger.logDebug(_class, _method, "Error fetching Information, returning error", Logger.LOGLEVEL.DEBUG);
                    return;
                }
                // If this field comes back null, the ToUpper call below throws and the outer catch
                // sets the exception error.
                string _jointAccount = _moManager.getFieldValue("IntJointAccountFlag");

                // The corporate and joint-account flags are kept in the reserved log columns.
                // They are set only after the card lookup succeeds.
                tranLog.RESERVED50_1 = _corporateFlag;
                tranLog.RESERVED50_2 = _jointAccount;
                // Setting CUSTOMER_ID here means the update in finally stores it with the row.
                tranLog.CUSTOMER_ID = _cif;

                Logger.logDebug(_class, _method, "Fetched CIF:" + _cif, Logger.LOGLEVEL.DEBUG);
                Logger.logDebug(_class, _method, "Joint Account Flag:" + _jointAccount, Logger.LOGLEVEL.DEBUG);
                CardElegibleResponse.CustomerID = _cif;

                Logger.logDebug(_class, _method, "Channel ID:" + header.ChannelID, Logger.LOGLEVEL.DEBUG);
                Logger.logDebug(_class, _method, "ATM Netowrk ID:" + ATMNetworkID, Logger.LOGLEVEL.DEBUG);
                // The restrictions apply only when the channel ID equals ATMNetworkID. Other
                // channels get the CIF back, and this method maps no error for them.
                if (header.ChannelID == ATMNetworkID)
                {
                    if (!checkIfTPINGenAllowed(ref header, _corporateFlag, _remedialFlag))
                    {
                        Logger.logDebug(_class, _method, "Returning error", Logger.LOGLEVEL.DEBUG);
                        return;
                    }
                    // ToUpper makes the test case-insensitive, so both "y" and "Y" reject. It runs
                    // only after checkIfTPINGenAllowed has passed.
                    if (_jointAccount.ToUpper() == "Y") {
                        Logger.logDebug(_class, _method, "Joint Accounts Not Allowed for PIN generation", Logger.LOGLEVEL.INFO);
                        mapFENVIVIAError(ref header, TPINGenRestErrorCode, TPINGenRestErrorDesc);
                        return;
                    }
                }
               
                Logger.logDebug(_class, _method, "**********Existing Message**********", Logger.LOGLEVEL.INFO);
            }
            catch (Exception ex)
            {
                Logger.logDebug(_class, _method, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                if (ex.InnerException != null) Logger.logDebug(_class, _method, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                // The response keeps only what was set before the failure, and the header carries
                // the exception error.
                setExceptionError(ref header);
            }
            finally
            {
                // Runs on every exit, including both early returns, so the row always receives the
                // fields set so far.
                _tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Branches on the header's transaction type, with "OTP-" removed, compared against
        /// configured service codes. It handles the call-transfer flag on TPIN authentication logs
        /// for a session, stamping a successful TPIN authentication, and counting IVR retries.
        /// </summary>
        public void UpdatePINInformation(ref ChannelHeader header, CustomerPINInfo PINInfo, UpdateCustomerPINErrorDTO CustomerPINError)
        {
            string _class = this.GetType().FullName.ToString();
            string _method = "UpdateCustomerPINInfo";
            Logger.logDebug(_class, _method, "**********Entered Method**********", Logger.LOGLEVEL.INFO);
            tranLog = new TransactionLog();
            TransactionLogger _tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string _messageID = "";
            // This default is used when no error DTO or no error code is supplied. The value
            // decides below whether the success updates run.
            string _ivrUpdateErrCode = "002";
            try
            {
                _messageID = generateMessageID();
                processHeader(ref header);
                String _svcCode = header.TransactionType;
                // Replace removes every occurrence, so a transaction type "OTP-123" becomes "123",
                // and a type without the prefix passes through unchanged.
                _svcCode = _svcCode.Replace("OTP-", "");
                processCustomerPINInfoDTO(ref header, ref PINInfo, _svcCode);
                Logger.logDebug(_class, _method, "Adding to TranLog", Logger.LOGLEVEL.DEBUG);
                // The error DTO is optional. Its code and description are copied onto the log
                // before the insert, so the row records what the channel reported.
                if (CustomerPINError != null) {
                    tranLog.ERROR_CODE = CustomerPINError.ErrorCode;
                    tranLog.RESERVED50_5 = CustomerPINError.ErrorDescription;
                    if (CustomerPINError.ErrorCode != null) _ivrUpdateErrCode = CustomerPINError.ErrorCode;
                }
                _tranLogger.addtoTranLog(ref tranLog);

                // AppSettings returns null for a missing key, and calling ToString on it throws,
                // which the outer catch turns into an exception error.
                if (_svcCode == ConfigurationManager.AppSettings["SERVICECODE_UPD_CALL_TRANSFER_FLAG"].ToString())
                {
                    // Both values are required. The throws go to the outer catch, which sets the
                    // exception error, and finally still updates the log.
                    if (header.SessionId == null) {
                        throw new Exception("Session ID is missing");
                    }
                    if (PINInfo.TransferFlag == null) {
                        throw new Exception("Transfer Flag is missing");
                    }

                    // A query template: only the TPIN authentication service code and the session
                    // ID are set, and getTransactions uses them to find that session's log rows.
                    TransactionLog _tranLog = new TransactionLog();
                    _tranLog.SERVICE_CODE = ConfigurationManager.AppSettings["SERVICECODE_TPIN_AUTH"].ToString();
                    _tranLog.NETWORK_SESSION_ID = header.SessionId;

                    TransactionLog[] _tranLogArr = _tranLogger.getTransactions(ref _tranLog, false);
                    int _tranLength = 0;
                    // Each matched row gets the transfer flag in RESERVED200_7 and is saved on its
                    // own. An empty result updates nothing and still reports processed OK.
                    foreach(TransactionLog _tLog in _tranLogArr) {
                        _tLog.RESERVED200_7 = PINInfo.TransferFlag;
                        _tLog.UpdateLog();
                    }

                    mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                    // Returning here skips the old and new status logging and the IVR retry branch
                    // below.
                    return;
                }

                // The status before any change is logged here. The matching new-status log runs
                // only inside the processed-OK branch.
                logCustomerOldStatus(PINInfo.IDENTITY_NUMBER);
                // The service-specific updates run only when the error code equals the configured
                // processed-OK value. Any other code still reports processed OK to the channel.
                // For example, with no error DTO the code "002" is compared with the setting.
                if (_ivrUpdateErrCode.Equals(ConfigurationManager.AppSettings["ERR_IVR_PROCESSED_OK"].ToString()))
                {

                    if (_svcCode == ConfigurationManager.AppSettings["SERVICECODE_TPIN_GENERATION"].ToString())
                    {

                    }
                    else if (_svcCode == ConfigurationManager.AppSettings["SERVICECODE_TPIN_AUTH"].ToString())
                    {
                        // Both date fields get the text GETDATE() instead of a DateTime value. The
                        // retry counter below uses the same text-expression pattern.
                        PINInfo.LAST_SUCCESFUL_AUTH_DATE = "GETDATE()";
                        PINInfo.LAST_PIN_ENTRY_DATE = "GETDATE()";
                        bool _isUpdated = PINInfo.Update();
                        // The bool from Update chooses between processed OK and the exception
                        // error.
                        if (_isUpdated) mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                        else mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                    }
                    else if (_svcCode == ConfigurationManager.AppSettings["SERVICECODE_TPIN_CHANGE"].ToString())
                    {

                    }
                    logCustomerNewStatus(PINInfo.IDENTITY_NUMBER);
                }
                else
                {
                    mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                }

                // This test runs after the block above whatever its outcome, so for the retry
                // service code this result replaces the header set above.
                if (_svcCode == ConfigurationManager.AppSettings["SERVICECODE_UPD_IVR_PIN_RETRIES"].ToString())
                {
                    // The counter is set to the text UTILIZED_IVR_RETRIES + 1 rather than a
                    // computed number; no current value is read here first.
                    PINInfo.UTILIZED_IVR_RETRIES = "UTILIZED_IVR_RETRIES + 1";
                    bool _isUpdated = PINInfo.Update();
                    if (_isUpdated) mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                    else mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                }
                

                Logger.logDebug(_class, _method, "**********Existing Message**********", Logger.LOGLEVEL.INFO);
            }
            catch (Exception ex)
            {
                Logger.logDebug(_class, _method, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                if (ex.InnerException != null) Logger.logDebug(_class, _method, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                setExceptionError(ref header);
            }
            finally
            {
                _tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Logs the request under the configured PIN-history service code and reports processed OK
        /// unless an earlier step throws. The response is returned as an empty object.
        /// </summary>
        public void CheckPINHistory(ref ChannelHeader header, CustomerPINInfo PINInfo, out CheckPINHistoryResponse PINHistoryResponse)
        {
            string _class = this.GetType().FullName.ToString();
            string _method = "CheckCustomerPINHistory";
            // Created first so that the out parameter is assigned even when an exception is
            // caught.
            PINHistoryResponse = new CheckPINHistoryResponse();
            Logger.logDebug(_class, _method, "**********Entered Method**********", Logger.LOGLEVEL.INFO);
            
            tranLog = new TransactionLog();
            TransactionLogger _tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string _messageID = "";
            try
            {
                _messageID = generateMessageID();
                processHeader(ref header);

                processCustomerPINInfoDTO(ref header, ref PINInfo, ConfigurationManager.AppSettings["SERVICECODE_CHECK_PIN_HISTORY"]);
                Logger.logDebug(_class, _method, "Adding to TranLog", Logger.LOGLEVEL.DEBUG);
                _tranLogger.addtoTranLog(ref tranLog);

                String _svcCode = header.TransactionType;

                bool _isPINReUsed = false;
                mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                
                Logger.logDebug(_class, _method, "**********Existing Message**********", Logger.LOGLEVEL.INFO);
            }
            catch (Exception ex)
            {
                Logger.logDebug(_class, _method, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                if (ex.InnerException != null) Logger.logDebug(_class, _method, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                setExceptionError(ref header);
            }
            finally
            {
                _tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Builds the back-end status request from the channel DTO, calls GetOTPStatus on the OTP
        /// management service, and maps the back-end result onto the channel header.
        /// </summary>
        public void getOTPStatus(ref ChannelHeader header, GetOTPRequsetDTO getOTPRequest, out GetOTPStatusResponseDTO GetOTPStatusResponse)
        {
            string _class = this.GetType().FullName.ToString();
            string _method = "getOTPStatus";
            Logger.logDebug(_class, _method, "**********Entered Method**********", Logger.LOGLEVEL.INFO);
            tranLog = new TransactionLog();
            TransactionLogger _tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string _messageID = "";
            // Assigned first so the out parameter is set on every path. A successful service call
            // replaces it through its own out argument.
            GetOTPStatusResponse = new GetOTPStatusResponseDTO();
            try
            {
                _messageID = generateMessageID();
                processHeader(ref header);
                // Filled from the channel request by processGetOTPStatusReqDTO through the ref
                // parameter.
                GetOTPStatusRequestDTO GetOTPStatusRequest = new GetOTPStatusRequestDTO();
                processGetOTPStatusReqDTO(ref header, ref getOTPRequest, ref GetOTPStatusRequest, ConfigurationManager.AppSettings["SERVICECODE_GET_OTP_STATUS"]);
                Logger.logDebug(_class, _method, "Adding to TranLog", Logger.LOGLEVEL.DEBUG);
                _tranLogger.addtoTranLog(ref tranLog);

                // Declared outside the inner try so that the catch can still reach the client and
                // abort it.
                PasswordManagerServiceClient _fenviviaOTPManager = null;
                try
                {
                    _fenviviaOTPManager = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                    Header _fenviviaHeader = new Header();
                    // The back-end header is built from the processed channel header. After the
                    // call it carries the service's error, which is the only result tested here.
                    prepareFENVIVIABankEndHeader(ref _fenviviaHeader, header);
                    Logger.logDebug(_class, _method, "Calling Service [OTPManagementService] [GetOTPStatus]", Logger.LOGLEVEL.INFO);
                    _fenviviaOTPManager.GetOTPStatus( ref _fenviviaHeader, out GetOTPStatusResponse, GetOTPStatusRequest);

                    // The back-end code OTP0007 is reported as processed OK. Any other code, a
                    // back-end success included, is translated by the header-mapping overload.
                    if(_fenviviaHeader.error.ErrorCode == "OTP0007") {
                        mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                    } else {
                        mapFENVIVIAError(ref header, _fenviviaHeader);
                    }

                    // Close is reached only when everything above succeeds. On an exception the
                    // catch calls Abort instead, because closing a faulted WCF client throws.
                    _fenviviaOTPManager.Close();

                }
                catch (Exception ex)
                {
                    // This catch handles the failure itself and returns with the exception message
                    // as the description, so the outer catch is not used; finally still updates
                    // the log.
                    if (_fenviviaOTPManager != null) _fenviviaOTPManager.Abort();
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }

                Logger.logDebug(_class, _method, "**********Existing Message**********", Logger.LOGLEVEL.INFO);
            }
            catch (Exception ex)
            {
                Logger.logDebug(_class, _method, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                if (ex.InnerException != null) Logger.logDebug(_class, _method, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                setExceptionError(ref header);
            }
            finally
            {
                _tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Generates an OTP with expiry through the service. On success it adds or updates the
        /// customer row with status OTP_GENERATED and sends the OTP by SMS. If sending fails, it
        /// sets the OTP's status on the service and stamps the customer back to PIN.
        /// </summary>
        public void GenerateOTP(ref ChannelHeader header, GetOTPRequsetDTO GetOTPRequest,CustomerPINInfo CustPINInfo, MobileInfo MobileInfo)
        {
            string _class = this.GetType().FullName.ToString();
            string _method = "GenerateOTP";
            Logger.logDebug(_class, _method, "**********Entered Method**********", Logger.LOGLEVEL.INFO);
            tranLog = new TransactionLog();
            TransactionLogger _tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string _messageID = "";
            try
            {
                
                _messageID = generateMessageID();
                processHeader(ref header);
                GenerateOTPResponseDTO respDTO = new GenerateOTPResponseDTO();
                GenerateOTPRequestDTO ReqDTO = new GenerateOTPRequestDTO();
                processGenerateOTPReqDTO(ref header, ref GetOTPRequest, ref ReqDTO, ConfigurationManager.AppSettings["SERVICECODE_GENERATE_OTP"]);
                // The old status is captured before the OTP call. The new status is logged only on
                // the success path.
                logCustomerOldStatus(ReqDTO.IdentityNumber);
                tranLog.MOBILE_NO = MobileInfo.Number;
                Logger.logDebug(_class, _method, "Adding to TranLog", Logger.LOGLEVEL.DEBUG);
                _tranLogger.addtoTranLog(ref tranLog);

                PasswordManagerServiceClient _fenviviaOTPManager = null;
                try
                {
                    _fenviviaOTPManager = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                    Header _fenviviaHeader = new Header();
                    prepareFENVIVIABankEndHeader(ref _fenviviaHeader, header);
                    Logger.logDebug(_class, _method, "Calling Service [OTPManagementService] [GenerateOTPWithExpiry]", Logger.LOGLEVEL.INFO);
                    // The client is closed before the result is read. mapFENVIVIAError then turns
                    // the back-end header into the channel header that the success test below
                    // depends on.
                    _fenviviaOTPManager.GenerateOTPWithExpiry(ref _fenviviaHeader, out respDTO,  ReqDTO);
                    _fenviviaOTPManager.Close();
                    mapFENVIVIAError(ref header, _fenviviaHeader);
                    // Any result other than processed OK leaves the mapped back-end error in the
                    // header and skips the customer update and the SMS.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        Logger.logDebug(_class, _method, "OTP Generated Successfully, will add/update customer status", Logger.LOGLEVEL.INFO);
                        Logger.logDebug(_class, _method, "Will check if the customer exists", Logger.LOGLEVEL.INFO);
                        //Check if Customer Exist
                        CustomerPINInfo _custPin = new CustomerPINInfo();
                        _custPin.IDENTITY_NUMBER = GetOTPRequest.CustomerID;
                        // A null result is taken as no existing row and leads to Add. Any non-null
                        // array goes to Update.
                        CustomerPINInfo[] _infoArr = _custPin.GetRecords();

                        CustomerPINInfo _infoToUpdate = new CustomerPINInfo();
                        _infoToUpdate.IDENTITY_NUMBER = GetOTPRequest.CustomerID;
                        // Status codes are the enum member's GetHashCode as text. For an enum with
                        // the default int backing type, this is the member's numeric value.
                        _infoToUpdate.CUSTOMER_STATUS_CODE = CUST_STATUS.OTP_GENERATED.GetHashCode().ToString();
                        bool _isUpdated = false;
                        if (_infoArr != null)
                        {
                            Logger.logDebug(_class, _method, "customer exists, will update", Logger.LOGLEVEL.INFO);
                            _isUpdated = _infoToUpdate.Update();
                        }
                        else {
                            Logger.logDebug(_class, _method, "customer doesnot exists, will Add", Logger.LOGLEVEL.INFO);
                            // Only new rows get the customer type and PIN type. An update changes
                            // just the status.
                            _infoToUpdate.CUST_TYPE_CODE = CUST_TYPE.EASY_BANKING.GetHashCode().ToString();
                            _infoToUpdate.PIN_TYPE_CODE = PIN_TYPE.OTP.GetHashCode().ToString();
                            _isUpdated = _infoToUpdate.Add();
                        }
                        Logger.logDebug(_class, _method, "Records Updated [" + _isUpdated + "]", Logger.LOGLEVEL.INFO);

                        logCustomerNewStatus(ReqDTO.IdentityNumber);

                        // The SMS is sent only when the customer row was written. Otherwise the
                        // header gets the exception error, although the service has already
                        // generated the OTP.
                        if (_isUpdated)
                        {
                            String _smsCode = "OTP_GENERATED";
                            // The helper receives the generated OTP and takes the header by ref,
                            // so the decision below checks both its return value and the header's
                            // error code.
                            bool sent = sendSMSHelper(ref header, _smsCode, MobileInfo, GetOTPRequest.LanguageCode, respDTO.OTP, "");
                            bool _retry = false;

                            // _retry is set when the send returns false, or when it returns true
                            // but the header is no longer processed OK.
                            if (!sent)
                            {
                               _retry = true;
                            }
                            else
                            {
                                if (!header.error.ErrorCode.Equals(ProcessedOKError))
                                {
                                    _retry = true;
                                }
                            }

                            //Logic to re-try SMS
                            if (_retry)
                            {

                                // This branch does not send the SMS again. It opens a new client,
                                // because the first one was closed, and marks the customer's OTP
                                // under the OTP_TPIN module key with status code "4".
                                _fenviviaOTPManager = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                                _fenviviaHeader = new Header();
                                prepareFENVIVIABankEndHeader(ref _fenviviaHeader, header);
                                UpdateOTPStatusRequestDTO _updOTPStatus = new UpdateOTPStatusRequestDTO();
                                _updOTPStatus.IdentityNumber = GetOTPRequest.CustomerID;
                                _updOTPStatus.ModuleKey = ConfigurationManager.AppSettings["OTP_TPIN"].ToString();
                                _updOTPStatus.OTPStatusCode = "4";
                                Logger.logDebug(_class, _method, "Calling Service [OTPManagementService] [UpdateOTPStatus]", Logger.LOGLEVEL.INFO);
                                // The back-end header from this call is not mapped, so the channel
                                // header keeps the error left by the SMS step.
                                _fenviviaOTPManager.UpdateOTPStatus( ref _fenviviaHeader, _updOTPStatus);
                                _fenviviaOTPManager.Close();


                                Logger.logDebug(_class, _method, "Will force update customer to PIN", Logger.LOGLEVEL.INFO);
                                //Force Stamp the Customer to PIN as the SMS was not sent
                                _isUpdated = false;

                                // A fresh object, so Update receives only the identity and the PIN
                                // status.
                                _infoToUpdate = new CustomerPINInfo();
                                _infoToUpdate.IDENTITY_NUMBER = GetOTPRequest.CustomerID;
                                _infoToUpdate.CUSTOMER_STATUS_CODE = CUST_STATUS.PIN.GetHashCode().ToString();
                                _isUpdated = _infoToUpdate.Update();
                                Logger.logDebug(_class, _method, "Records Updated [" + _isUpdated + "]", Logger.LOGLEVEL.INFO);

                                if (_isUpdated)
                                {
                                }
                                else
                                {
                                    // Only a failed stamp changes the header. A successful one
                                    // leaves the SMS step's error in place.
                                    mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                                }
                            }
                        }
                        else
                        {
                            mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception in the inner block, from the service, the database or the SMS
                    // helper, aborts the client variable and maps the exception message. Returning
                    // skips the outer catch.
                    if (_fenviviaOTPManager != null) _fenviviaOTPManager.Abort();
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }

                Logger.logDebug(_class, _method, "**********Existing Message**********", Logger.LOGLEVEL.INFO);
            }
            catch (Exception ex)
            {
                Logger.logDebug(_class, _method, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                if (ex.InnerException != null) Logger.logDebug(_class, _method, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                setExceptionError(ref header);
            }
            finally
            {
                _tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Verifies the encrypted OTP through the service and, on success, sets the customer's
        /// status to OTP_VERIFIED.
        /// </summary>
        public void VerifyOTP(ref ChannelHeader header, AuthenticateOTPRequsetDTO VerifyOTPRequest, CustomerPINInfo CustPINInfo)
        {
            string _class = this.GetType().FullName.ToString();
            string _method = "VerifyOTP";
            Logger.logDebug(_class, _method, "**********Entered Method**********", Logger.LOGLEVEL.INFO);
            tranLog = new TransactionLog();
            TransactionLogger _tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string _messageID = "";
            try
            {

                _messageID = generateMessageID();
                processHeader(ref header);
                VerifyOTPRequestDTO ReqDTO = new VerifyOTPRequestDTO();
                processVerifyOTPReqDTO(ref header, ref VerifyOTPRequest, ref ReqDTO, ConfigurationManager.AppSettings["SERVICECODE_VERIFY_OTP"]);
                logCustomerOldStatus(ReqDTO.IdentityNumber);
                Logger.logDebug(_class, _method, "Adding to TranLog", Logger.LOGLEVEL.DEBUG);
                _tranLogger.addtoTranLog(ref tranLog);

                PasswordManagerServiceClient _fenviviaOTPManager = null;
                try
                {
                    _fenviviaOTPManager = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                    Header _fenviviaHeader = new Header();
                    prepareFENVIVIABankEndHeader(ref _fenviviaHeader, header);
                    Logger.logDebug(_class, _method, "Calling Service [OTPManagementService] [GenerateOTPWithExpiry]", Logger.LOGLEVEL.INFO);
                    // This call has no out response; its outcome comes back only in the back-end
                    // header's error.
                    _fenviviaOTPManager.VerifyEncryptedOTPPassword(ref _fenviviaHeader, ReqDTO);
                    _fenviviaOTPManager.Close();
                    mapFENVIVIAError(ref header, _fenviviaHeader);
                    // Only success updates the customer status. Other results keep the error
                    // mapped from the back end.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        Logger.logDebug(_class, _method, "OTP Verified Successfully, will update customer status", Logger.LOGLEVEL.INFO);

                        CustomerPINInfo _infoToUpdate = new CustomerPINInfo();
                        // The row is keyed by the channel request's CustomerID, while the status
                        // logs use the DTO's IdentityNumber.
                        _infoToUpdate.IDENTITY_NUMBER = VerifyOTPRequest.CustomerID;
                        _infoToUpdate.CUSTOMER_STATUS_CODE = CUST_STATUS.OTP_VERIFIED.GetHashCode().ToString();

                        bool _isUpdated =_infoToUpdate.Update();
                        Logger.logDebug(_class, _method, "Records Updated [" + _isUpdated + "]", Logger.LOGLEVEL.INFO);
                        logCustomerNewStatus(ReqDTO.IdentityNumber);


                        if (_isUpdated)
                        {

                        }
                        else
                        {
                            // A failed status update replaces the processed-OK header with the
                            // exception error, even though the service has already verified the
                            // OTP.
                            mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Same handling as in GenerateOTP: abort, map the exception message, and
                    // return, leaving the log update to finally.
                    if (_fenviviaOTPManager != null) _fenviviaOTPManager.Abort();
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }

                Logger.logDebug(_class, _method, "**********Existing Message**********", Logger.LOGLEVEL.INFO);
            }
            catch (Exception ex)
            {
                Logger.logDebug(_class, _method, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                if (ex.InnerException != null) Logger.logDebug(_class, _method, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.EXCEPTION);
                setExceptionError(ref header);
            }
            finally
            {
                // Runs after the inner catch's return too, so each request's log row is always
                // updated.
                _tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }
    }
}
