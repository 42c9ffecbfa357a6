/*
 * Runs channel requests for one-time passwords (OTPs), customer mobile lookup and account queries,
 * and reports every outcome through the ref ChannelHeader's error code rather than by throwing.
 * The three OTP methods and the mobile lookup follow one path: create a new tranLog, run
 * processHeader, build a request DTO from the channel DTO with a service code from app settings,
 * add the transaction log, call the remote service or OIS, map the result error into the channel
 * header, and update the log in finally. The account methods follow a different path: they parse
 * the request into the shared _moManager, send it to OIS or through a helper, and build the typed
 * response with prepareChannelProxyResponse. Those methods then update the log from _dtoManager
 * and call freeResources. The instance field tranLog and the message managers are shared state.
 * The account methods set SERVICE_CODE on whatever tranLog the instance already holds instead of
 * creating one.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using FENVIVIA.Core;
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.Entity.Log;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.Utilities;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {
        /// <summary>
        /// Asks the OTP service to generate an OTP with expiry and, only when that succeeds, sends
        /// it by SMS. If the SMS is not sent, or sending leaves an error in the header, it calls
        /// UpdateOTPStatus for the customer and module. The caller learns the outcome only from
        /// header.error.
        /// </summary>
        public void GenerateGenericOTP(ref ChannelHeader header, GetOTPRequsetDTO GetOTPRequest, CustomerPINInfo CustPINInfo, MobileInfo MobileInfo)
        {
            // procName and callingMethod tag every log line this method writes.
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GenerateGenericOTP";

            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            // tranLog is an instance field replaced on each call; the finally block updates this
            // same object, so nothing may reassign it in between.
            tranLog = new TransactionLog();
            TransactionLogger tranLogger = new TransactionLogger();
            Utility util = new Utility();

            string msgID = "";
            try
            {
                #region "Process Request"

                msgID = generateMessageID();
                //set Header from what has been received from the Bank-end, update object referenced
                processHeader(ref header);

                GenerateOTPResponseDTO OTPResponse = new GenerateOTPResponseDTO();
                GenerateOTPRequestDTO OTPRequest = new GenerateOTPRequestDTO();

                // Fills OTPRequest from the channel request and header, tagged with the service
                // code read from the SERVICECODE_GENERATE_GEN_OTP app setting.
                processGenerateOTPReqDTO(ref header, ref GetOTPRequest, ref OTPRequest, ConfigurationManager.AppSettings["SERVICECODE_GENERATE_GEN_OTP"]);

                // Set before addtoTranLog so the logged row already carries the mobile number.
                tranLog.MOBILE_NO = MobileInfo.Number;

                Logger.logDebug(procName, callingMethod, "Adding to TranLog", Logger.LOGLEVEL.INFO);

                // The log entry is added before any remote call, so a row exists even when the
                // call fails; the finally block then updates it on every path.
                tranLogger.addtoTranLog(ref tranLog);

                // Declared outside the inner try so the catch can still reach the client and abort
                // it.
                PasswordManagerServiceClient client = null;
                try
                {
                    // The endpoint configuration name comes from app settings; if the key is
                    // missing, ToString on null throws and the inner catch reports an
                    // ExceptionError.
                    client = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                    FENVIVIA.EAI.Entity.Header FENVIVIAHeader = new FENVIVIA.EAI.Entity.Header();
                    // Copies the channel header into the bank-end header format that the OTP
                    // service expects.
                    prepareFENVIVIABankEndHeader(ref FENVIVIAHeader, header);
                    Logger.logDebug(procName, callingMethod, "Calling Service [OTPManagementService] [GenerateOTPWithExpiry]");
                    // The service writes its result code into FENVIVIAHeader through the ref
                    // parameter and returns the generated OTP in OTPResponse.
                    client.GenerateOTPWithExpiry(ref FENVIVIAHeader, out OTPResponse, OTPRequest);
                    // The channel is closed before the error is mapped, so it is released even
                    // when the service reported a business error.
                    client.Close();
                    //Map FENVIVIA error code to EAI generic error code.
                    mapFENVIVIAError(ref header, FENVIVIAHeader);

                    // SMS sending and the status update run only when the mapped error is
                    // ProcessedOKError; any other code leaves the method with that error in the
                    // header.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        Logger.logDebug(procName, callingMethod, "OTP Generated Successfully, will add/update customer status");
                        //send otp via SMS
                        string SMS_OTP_GEN_OTP_PRODUCT_CODE = "OTP_GENERATED";
                        // Passes the generated OTP value and the request's language and module to
                        // the SMS helper; the helper takes the header by ref and can change
                        // header.error, which is why it is checked again below.
                        bool isSMSSent = sendSMSHelper(ref header, SMS_OTP_GEN_OTP_PRODUCT_CODE, MobileInfo, GetOTPRequest.LanguageCode, OTPResponse.OTP, GetOTPRequest.ModuleKey);
                        #region "Update Customer(PIN Info) Status"
                        // OTPFailed becomes true in two cases: the helper returns false, or it
                        // returns true but has left a non-OK error code in the header.
                        bool OTPFailed = false;
                        //This means that SMS hasnot been sent by OPM, and is not effiecient to update customer record.
                        if (!isSMSSent)
                        {
                            OTPFailed = true;
                        }
                        else
                        {
                            if (!header.error.ErrorCode.Equals(ProcessedOKError))
                            {
                                OTPFailed = true;
                            }
                        }

                        // A new client is needed because the first one was already closed; it is
                        // stored in the same variable so the catch aborts this one if the update
                        // throws.
                        if (OTPFailed)
                        {
                            client = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                            FENVIVIAHeader = new FENVIVIA.EAI.Entity.Header();
                            // The bank-end header is rebuilt from the channel header as it stands
                            // after the SMS step.
                            prepareFENVIVIABankEndHeader(ref FENVIVIAHeader, header);

                            UpdateOTPStatusRequestDTO updateOTPStatusRequest = new UpdateOTPStatusRequestDTO();
                            // The status update is keyed by the customer ID from the channel
                            // request and the module key from the built OTP request.
                            updateOTPStatusRequest.IdentityNumber = GetOTPRequest.CustomerID;
                            updateOTPStatusRequest.ModuleKey = OTPRequest.ModuleKey;
                            // The status code literal is sent to the service unchanged.
                            updateOTPStatusRequest.OTPStatusCode = "4";

                            Logger.logDebug(procName, callingMethod, "Calling Service [OTPManagementService] [UpdateOTPStatus]");
                            // The result written into FENVIVIAHeader is not mapped back, so the
                            // channel header keeps whatever error state the SMS step left.
                            client.UpdateOTPStatus(ref FENVIVIAHeader, updateOTPStatusRequest);

                            client.Close();
                        }
                        #endregion "Update Customer(PIN Info) Status"
                    }
                }
                catch (Exception ex)
                {
                    // Abort rather than Close: in WCF, Close on a faulted channel throws again,
                    // while Abort tears it down unconditionally.
                    if (client != null) client.Abort();
                    //map exception to EAI generic error code.
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    // This early return skips the exit log line, but the finally block still runs
                    // and updates the transaction log.
                    return;
                }
                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");

                #endregion "Process Request"
            }
            catch (Exception e)
            {
                // This outer catch handles failures before the remote section, such as
                // processHeader, DTO preparation or adding the log, and marks them as a generic
                // exception error.
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                // Runs on every path, including the early return from the inner catch.
                tranLogger.updateTranLog(ref tranLog);
                util = null;
            }
        }

        /// <summary>
        /// Verifies an OTP through the OTP service's VerifyEncryptedOTPPassword call. There is no
        /// response DTO: success or failure reaches the caller only as the mapped error code in
        /// header.
        /// </summary>
        public void VerifyGenericOTP(ref ChannelHeader header, AuthenticateOTPRequsetDTO VerifyOTPRequest, CustomerPINInfo CustPINInfo)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "VerifyGenericOTP";

            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            // The instance field tranLog is replaced here and updated in finally, as in the other
            // OTP methods.
            tranLog = new TransactionLog();
            TransactionLogger tranLogger = new TransactionLogger();
            Utility util = new Utility();

            string msgID = "";
            try
            {
                #region "Process Request"

                msgID = generateMessageID();
                //set Header from what has been received from the Bank-end, update object referenced
                processHeader(ref header);

                VerifyOTPRequestDTO OTPRequest = new VerifyOTPRequestDTO();

                // Builds the service request from the channel request, tagged with the
                // SERVICECODE_VERIFY_GEN_OTP setting.
                processVerifyOTPReqDTO(ref header, ref VerifyOTPRequest, ref OTPRequest, ConfigurationManager.AppSettings["SERVICECODE_VERIFY_GEN_OTP"]);

                Logger.logDebug(procName, callingMethod, "Adding to TranLog", Logger.LOGLEVEL.INFO);

                // Added before the remote call so a log row exists even if verification throws.
                tranLogger.addtoTranLog(ref tranLog);

                PasswordManagerServiceClient client = null;
                try
                {
                    client = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                    FENVIVIA.EAI.Entity.Header FENVIVIAHeader = new FENVIVIA.EAI.Entity.Header();
                    prepareFENVIVIABankEndHeader(ref FENVIVIAHeader, header);
                    Logger.logDebug(procName, callingMethod, "Calling Service [OTPManagementService] [VerifyEncryptedOTPPassword]");
                    // The service returns its result only through the ref header; the call has no
                    // out value.
                    client.VerifyEncryptedOTPPassword(ref FENVIVIAHeader, OTPRequest);
                    client.Close();
                    //Map FENVIVIA error code to EAI generic error code.
                    mapFENVIVIAError(ref header, FENVIVIAHeader);

                    // The success branch only logs. A failed verification needs no extra step
                    // because mapFENVIVIAError has already put the error in header.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        Logger.logDebug(procName, callingMethod, "OTP Verified Successfully");
                    }
                }
                catch (Exception ex)
                {
                    // Aborts the channel when the call or mapping throws, then reports
                    // ExceptionError with the exception message.
                    if (client != null) client.Abort();
                    //map exception to EAI generic error code.
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }
                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");

                #endregion "Process Request"
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);
                util = null;
            }
        }

        /// <summary>
        /// Reads the status of a customer's OTP from the OTP service and returns it in
        /// GetOTPStatusResponse. One service error code is treated as success, as shown below.
        /// </summary>
        public void getGenericOTPStatus(ref ChannelHeader header, GetOTPRequsetDTO getOTPRequest, out GetOTPStatusResponseDTO GetOTPStatusResponse)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "getGenericOTPStatus";

            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            tranLog = new TransactionLog();
            TransactionLogger tranLogger = new TransactionLogger();
            Utility util = new Utility();

            string msgID = "";
            // The out parameter is assigned before the try, so every path returns a non-null
            // object, including the early return from the inner catch.
            GetOTPStatusResponse = new GetOTPStatusResponseDTO();
            try
            {
                #region "Process Request"

                msgID = generateMessageID();
                //set Header from what has been received from the Bank-end, update object referenced
                processHeader(ref header);

                GetOTPStatusRequestDTO GetOTPStatus = new GetOTPStatusRequestDTO();

                // Builds the status request from the channel request, tagged with the
                // SERVICECODE_GET_OTP_STATUS setting.
                processGetOTPStatusReqDTO(ref header, ref getOTPRequest, ref GetOTPStatus, ConfigurationManager.AppSettings["SERVICECODE_GET_OTP_STATUS"]);

                Logger.logDebug(procName, callingMethod, "Adding to TranLog", Logger.LOGLEVEL.INFO);

                tranLogger.addtoTranLog(ref tranLog);

                PasswordManagerServiceClient client = null;
                try
                {
                    client = new PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                    FENVIVIA.EAI.Entity.Header FENVIVIAHeader = new FENVIVIA.EAI.Entity.Header();
                    prepareFENVIVIABankEndHeader(ref FENVIVIAHeader, header);
                    Logger.logDebug(procName, callingMethod, "Calling Service [OTPManagementService] [GetOTPStatus]");
                    // The out argument replaces the empty DTO created above with whatever the
                    // service returns.
                    client.GetOTPStatus(ref FENVIVIAHeader, out GetOTPStatusResponse, GetOTPStatus);

                    // When the service answers with this specific code, the channel header is set
                    // to ProcessedOKError with its standard description instead of the service's
                    // error. Every other code is mapped as usual through mapFENVIVIAError.
                    if (FENVIVIAHeader.error.ErrorCode == "OTP0007")
                    {
                        mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                    }
                    else
                    {
                        mapFENVIVIAError(ref header, FENVIVIAHeader);
                    }
                    // The client is closed after the error mapping. If the mapping throws, Close
                    // is skipped and the inner catch aborts the client and reports an exception error instead.
                    client.Close();
                }
                catch (Exception ex)
                {
                    // Same abort-and-report handling as the other OTP calls; the header then holds
                    // ExceptionError.
                    if (client != null) client.Abort();
                    //map exception to EAI generic error code.
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    return;
                }
                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");

                #endregion "Process Request"
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);
                util = null;
            }
        }

        /// <summary>
        /// Looks up a customer's mobile number on OIS by customer ID and returns it in MobileInfo.
        /// The outcome is in header and in whatever getMobileNumberFromOIS writes into MobileInfo.
        /// </summary>
        public void GetCustomerMobile(ref ChannelHeader header, GetCustomerMobileRequsetDTO GetCustomerMobile, out MobileInfo MobileInfo)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GetCustomerMobile";

            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            tranLog = new TransactionLog();
            TransactionLogger tranLogger = new TransactionLogger();
            Utility util = new Utility();
            // Assigned up front so the caller receives an empty MobileInfo rather than null when
            // any step fails.
            MobileInfo = new MobileInfo();

            string msgID = "";
            try
            {
                #region "Process Request"

                msgID = generateMessageID();
                //set Header from what has been received from the Bank-end, update object referenced
                processHeader(ref header);

                // Unlike the OTP methods, there is no separate service DTO: the channel request
                // itself is processed by ref with the SERVICECODE_GET_CUST_MOBILE setting.
                processGetCustomerMobileDTO(ref header, ref GetCustomerMobile, ConfigurationManager.AppSettings["SERVICECODE_GET_CUST_MOBILE"]);

                Logger.logDebug(procName, callingMethod, "Adding to TranLog", Logger.LOGLEVEL.INFO);
                tranLogger.addtoTranLog(ref tranLog);

                String Module_key = "";
                try
                {
                    // The channel request's CustomerID is used as the CIF for the OIS lookup and
                    // written to the debug log.
                    String CIF = GetCustomerMobile.CustomerID;
                    Logger.logDebug(procName, callingMethod, "CIF [" + CIF + "]");

                    Logger.logDebug(procName, callingMethod, "Calling Function [GET_MOBILE_NUMBER] on OIS");
                    // MobileInfo can be passed by ref because it was definitely assigned at the
                    // start of the method; the helper fills it in place and can set header.error.
                    Boolean isMobileFound = getMobileNumberFromOIS(ref header, CIF, ref MobileInfo);
                }
                catch (Exception ex)
                {
                    //map exception to EAI generic error code.
                    mapFENVIVIAError(ref header, ExceptionError, ex.Message);
                    // No remote client is held here, so the catch only maps the exception before
                    // returning; the finally block still updates the log.
                    return;
                }
                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");

                #endregion "Process Request"
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);
                util = null;
            }
        }

        #region "Account"

        /// <summary>
        /// Returns an account balance from OIS. The request parameter is not read here:
        /// parseChannelProxyRequest works from the service code, the "CC" argument and the
        /// instance's state, and prepareChannelProxyResponse builds the typed result from that same
        /// state.
        /// </summary>
        public void GetAccountBalance(ref ChannelHeader header, AccountBalanceRequsetDTO AcctBalanceRequest, out AccountBalanceResponseDTO AcctBalanceResponse)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GetAccountBalance";
            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            Utility util = new Utility();

            // Default response, so the out parameter is set on every path, including when parsing
            // throws.
            AcctBalanceResponse = new AccountBalanceResponseDTO();

            TransactionLogger tranLogger = new TransactionLogger();
            string serviceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_ACCOUNT_BALANCE"];

            Logger.logDebug(procName, callingMethod, "Processing Message");
            try
            {
                // tranLog is not recreated here; the service code is written onto the instance the
                // object already holds before that object is logged.
                tranLog.SERVICE_CODE = serviceCode;
                // Parses the request into _moManager, whose internal elements are then added to
                // the transaction log.
                parseChannelProxyRequest(serviceCode, "CC");

                // Logged before sending, so the row exists even if OIS fails.
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string mqResponse = "";

                    // The raw OIS reply in mqResponse is not read; the response is built from
                    // internal state afterwards.
                    SendToOIS(ref header, out mqResponse, serviceCode);

                    // The response is prepared even if SendToOIS set an error in header. The cast
                    // throws if the builder returns another type, and the inner catch turns that
                    // into an exception error.
                    AcctBalanceResponse = (AccountBalanceResponseDTO)prepareChannelProxyResponse(typeof(AccountBalanceResponseDTO), serviceCode, "CC");
                }
                catch (Exception e)
                {
                    // This inner catch covers the send and response building; the outer catch
                    // covers parsing and adding the log, and both mark the header the same way.
                    Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    // the error is not mapped to anything, mark this as an Exception Error
                    setExceptionError(ref header);
                }
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                // The update reads the elements through _dtoManager, while the add used
                // _moManager. This runs before freeResources, so the elements are still
                // present when the update reads them.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                // freeResources runs last, after the header, response and log have taken what they
                // need from the message managers.
                freeResources();

                // Unlike the OTP methods, the exit line is logged in finally, so it is written on
                // every path.
                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns a mini statement for an account. The flow matches GetAccountBalance, except that
        /// the request is sent by getAccountMiniStmtHelper instead of a direct SendToOIS.
        /// </summary>
        public void GetAccountMiniStmt(ref ChannelHeader header, AccountMiniStatementRequsetDTO AcctMiniStmtRequest, out AccountMiniStatementResponseDTO AcctMiniStmtResponse)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GetAccountMiniStmt";
            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            AcctMiniStmtResponse = new AccountMiniStatementResponseDTO();

            TransactionLogger tranLogger = new TransactionLogger();
            string serviceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_ACCOUNT_MINI_STMT"];
            Logger.logDebug(procName, callingMethod, "Processing Message");
            try
            {
                // Sets the service code on the existing tranLog before the parsed elements are
                // logged.
                tranLog.SERVICE_CODE = serviceCode;
                parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string mqResponse = "";
                    // The helper takes header by ref and can set an error, but the response below
                    // is still prepared whatever the header holds.
                    getAccountMiniStmtHelper(ref header);

                    AcctMiniStmtResponse = (AccountMiniStatementResponseDTO)prepareChannelProxyResponse(typeof(AccountMiniStatementResponseDTO), serviceCode, "CC");
                }
                catch (Exception e)
                {
                    Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    // the error is not mapped to anything, mark this as an Exception Error
                    setExceptionError(ref header);
                }
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                // The log update reads _dtoManager before freeResources releases the managers, as
                // in GetAccountBalance.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();

                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns an account statement from OIS for a date range. When the request carries no
        /// dates at all, the range is set to the current month up to today.
        /// </summary>
        public void GetAccountStatement(ref ChannelHeader header, AccountStatementRequsetDTO AccountStmtRequest, out AccountStatementResponseDTO AccountStmtResponse)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GetAccountStatement";
            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            AccountStmtResponse = new AccountStatementResponseDTO();

            TransactionLogger tranLogger = new TransactionLogger();
            string serviceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_ACCOUNT_STATEMENT"];
            Logger.logDebug(procName, callingMethod, "Processing Message");
            try
            {
                // Sets the service code on the existing tranLog, then parses the request into
                // _moManager.
                tranLog.SERVICE_CODE = serviceCode;
                parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string mqResponse = "";
                    // Field values are read from _moManager, so this must run after
                    // parseChannelProxyRequest.
                    string fromDate = _moManager.getFieldValue("IntFromDate");
                    string toDate= _moManager.getFieldValue("IntToDate");
                    // Defaults apply only when both dates are empty; if just one is given, both
                    // are sent as they are.
                    if (fromDate == "" && toDate == "")
                    {
                        Logger.logDebug(procName, callingMethod, "this is current statement, setting dates");
                        // Dates are built as day, month and four-digit year with zero padding. For
                        // day 7 of month 3, fromDate is "01" + "03" + year and toDate is "07" +
                        // "03" + year.
                        fromDate = "01" + (DateTime.Now.Month.ToString()).PadLeft(2,'0') + DateTime.Now.Year.ToString().PadLeft(4,'0') ;
                        toDate = DateTime.Now.Day.ToString().PadLeft(2, '0') +(DateTime.Now.Month.ToString()).PadLeft(2,'0') + DateTime.Now.Year.ToString().PadLeft(4,'0');
                        Logger.logDebug(procName, callingMethod, "From Date [" + fromDate + "] to Date [" + toDate + "]");
                        // The defaults are written back into _moManager so SendToOIS sends them.
                        _moManager.setFieldValue("IntFromDate", fromDate);
                        _moManager.setFieldValue("IntToDate", toDate);
                    }
                    SendToOIS(ref header, out mqResponse, serviceCode);

                    // Built from internal state after the send; an invalid cast or a builder
                    // failure is caught by the inner catch below.
                    AccountStmtResponse = (AccountStatementResponseDTO)prepareChannelProxyResponse(typeof(AccountStatementResponseDTO), serviceCode, "CC");
                }
                catch (Exception e)
                {
                    Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    // the error is not mapped to anything, mark this as an Exception Error
                    setExceptionError(ref header);
                }
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();

                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns an account summary: the same parse, log, SendToOIS and response-building
        /// sequence as GetAccountBalance, using the SERVICECODE_GET_ACCT_SUMMARY setting.
        /// </summary>
        public void GetAccountSummary(ref ChannelHeader header, AccountSummaryRequsetDTO AccountSummaryRequest, out AccountSummaryResponseDTO AccountSummaryResponse)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GetAccountSummary";
            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            AccountSummaryResponse = new AccountSummaryResponseDTO();

            TransactionLogger tranLogger = new TransactionLogger();
            string serviceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_ACCT_SUMMARY"];
            Logger.logDebug(procName, callingMethod, "Processing Message");
            try
            {
                // Sets the service code on the existing tranLog before parsing and logging.
                tranLog.SERVICE_CODE = serviceCode;
                parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string mqResponse = "";

                    // The raw reply is not read; prepareChannelProxyResponse builds the summary
                    // from internal state, even if header holds an error.
                    SendToOIS(ref header, out mqResponse, serviceCode);

                    AccountSummaryResponse = (AccountSummaryResponseDTO)prepareChannelProxyResponse(typeof(AccountSummaryResponseDTO), serviceCode, "CC");
                }
                catch (Exception e)
                {
                    Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    // the error is not mapped to anything, mark this as an Exception Error
                    setExceptionError(ref header);
                }
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                // The log update reads _dtoManager before freeResources, then the exit line is
                // written on every path.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();

                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns an account's details. The sequence matches GetAccountMiniStmt: the request goes
        /// through getAccountDetailHelper, and the typed response is prepared from internal state
        /// afterwards.
        /// </summary>
        public void GetAccountDetail(ref ChannelHeader header, AccountDetailRequsetDTO AccountDetailRequest, out AccountDetailResponseDTO AccountDetailResponse)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "GetAccountDetail";
            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            AccountDetailResponse = new AccountDetailResponseDTO();

            TransactionLogger tranLogger = new TransactionLogger();
            string serviceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_ACCOUNT_DETAIL"];
            Logger.logDebug(procName, callingMethod, "Processing Message");
            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                // Parsing must precede the helper, which works on the parsed message rather than
                // on AccountDetailRequest.
                parseChannelProxyRequest(serviceCode, "CC");

                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string mqResponse = "";
                    // The helper can set header.error by ref; the response is still built
                    // afterwards, so the caller must check header before using it.
                    getAccountDetailHelper(ref header);

                    AccountDetailResponse = (AccountDetailResponseDTO)prepareChannelProxyResponse(typeof(AccountDetailResponseDTO), serviceCode, "CC");
                }
                catch (Exception e)
                {
                    Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                    // the error is not mapped to anything, mark this as an Exception Error
                    setExceptionError(ref header);
                }
            }
            catch (Exception e)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + e.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (e.InnerException != null) Logger.logDebug(procName, callingMethod, "Exception: " + e.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // the error is not mapped to anything, mark this as an Exception Error
                setExceptionError(ref header);
            }
            finally
            {
                // The log update reads _dtoManager before freeResources releases the managers, and
                // the exit line follows on every path.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();

                Logger.logDebug(procName, callingMethod, "**********Existing Message**********");
            }
        }
        #endregion "Account"
    }
}
