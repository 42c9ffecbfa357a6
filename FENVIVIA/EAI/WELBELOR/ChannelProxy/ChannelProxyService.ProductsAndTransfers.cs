/*
 * Serves channel requests for exchange rates, customer product and card lookup, funds-transfer and
 * bills-payment validation and execution, FNS sign-on and sign-off, and ministry salary inquiry,
 * all through one pipeline. Each method reads its service code from app settings, stamps it on the
 * shared tranLog and parses the request with parseChannelProxyRequest(code, "CC"). It then records
 * the parsed _moManager elements in the transaction log, calls a backend (SendToOIS, SendToFNS or
 * a transfer helper) and builds the typed response with prepareChannelProxyResponse. Exceptions
 * raised in the try blocks are logged and turned into an error on the ref header instead of
 * propagating. Each finally block updates tranLog from _dtoManager and then calls freeResources,
 * so the instance fields tranLog, _moManager and _dtoManager carry state between the steps of one
 * call.
 */
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.FNS;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.Utilities;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Configuration;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Exchange;
using FENVIVIA.Core;
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {

        #region Exchange Rates Feature

        /// <summary>
        /// Returns exchange rates through the OIS backend; the out response is filled by
        /// prepareChannelProxyResponse, and when the backend reports success the currency Arabic
        /// names are set first so the built response can include them.
        /// </summary>
        public void GetExchangeRates(ref ChannelHeader header, ExchangeRateRequsetDTO ExchangeRateRequest, out ExchangeRateResponseDTO ExchangeRateResponse)
        {
            // The name comes from the runtime type, so a subclass instance logs under its own full
            // name rather than ChannelProxyService.
            string className = this.GetType().FullName.ToString();
            string methodName = "GetExchangeRates";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            // Assigned before any work so the out parameter is always set; if an exception occurs
            // before prepareChannelProxyResponse runs, the caller receives this empty DTO and the
            // error is reported only through header.
            ExchangeRateResponse = new ExchangeRateResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            // ConfigurationManager.AppSettings returns null for a missing key, in which case null
            // is what gets written to tranLog and passed to every later call as the service code.
            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_GET_EXCHANGE_RATES"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                // Two nested try blocks split failures: the outer catch covers parsing and the
                // first transaction-log write, the inner catch covers the backend call and
                // response building; both end in setExceptionError on header.
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    // Must run before addtoTranLog, which reads
                    // _moManager._internalMessageElements; the same parse-then-log order holds in
                    // every method here.
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        // Receives the raw backend reply; only the header and the managers' state
                        // are used afterwards to build the response.
                        string mqResponse = "";
                        SendToOIS(ref header, out mqResponse, SERVICECODE);
                        // ProcessedOKError is the success code left in header by SendToOIS; on any
                        // other code the Arabic names are skipped but a response is still prepared
                        // below, so error replies also go through prepareChannelProxyResponse.
                        if (header.error.ErrorCode == ProcessedOKError)
                        {
                            setCurrencyArabicName();
                        }
                        // The cast matches the requested type, so the concrete DTO type passed in
                        // and the cast target must be kept in step when changing this call.
                        ExchangeRateResponse = (ExchangeRateResponseDTO)prepareChannelProxyResponse(typeof(ExchangeRateResponseDTO), SERVICECODE, "CC");
                    }
                    catch (Exception ex)
                    {
                        // Logged at DEBUG level only, together with the inner exception's message
                        // when there is one; the stack trace is not recorded.
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        // Marks header with the exception error so the channel sees a failure even
                        // though no exception escapes.
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    // Reached when parsing or the initial transaction-log write fails; the out
                    // response stays the empty DTO created at entry.
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                // Runs on success and failure alike, writing the outcome held in _dtoManager into
                // tranLog; it precedes freeResources so the elements it reads are still in place.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                // Called last in every method, after the transaction log update, so later steps
                // must not rely on state it releases.
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region Customer Module

        /// <summary>
        /// Fetches a customer's products from the OIS backend; unlike GetExchangeRates the response
        /// is prepared with no extra step whatever error code the backend returns.
        /// </summary>
        public void GetCustomerProductInformation(
            ref ChannelHeader header,            
            CustomerProductInfoRequsetDTO CustProductInfoRequest, 
            out CustomerProductInfoResponseDTO CustProductInfoResponse)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "GetCustomerProductInformation";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            TransactionLogger tranLogger = new TransactionLogger();
            CustProductInfoResponse = new CustomerProductInfoResponseDTO();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_GET_CUSTOMER_PRODUCT_INFO"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        SendToOIS(ref header, out mqResponse, SERVICECODE);
                        // Built from the same service code as the request, so the response mapping
                        // belongs to SERVICECODE_GET_CUSTOMER_PRODUCT_INFO.
                        CustProductInfoResponse = (CustomerProductInfoResponseDTO)prepareChannelProxyResponse(typeof(CustomerProductInfoResponseDTO), SERVICECODE, "CC");

                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null)
                            Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        // Any backend or mapping failure leaves CustProductInfoResponse as the
                        // empty DTO assigned at entry.
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Reuses the customer product information service and, besides filling the out response,
        /// returns the Number of the instrument whose number lines up with cardNo, or an empty
        /// string when an exception is caught.
        /// </summary>
        public string GetCustomerCards(
            ref ChannelHeader header,
            CustomerProductInfoRequsetDTO CustProductInfoRequest,
            out CustomerProductInfoResponseDTO CustProductInfoResponse ,
            string cardNo)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "GetCustomerCards";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            TransactionLogger tranLogger = new TransactionLogger();
            CustProductInfoResponse = new CustomerProductInfoResponseDTO();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_GET_CUSTOMER_PRODUCT_INFO"];
            Logger.logDebug(className, methodName, "Processing Message");
            // A single try with two catch levels: the inner one covers the call and the card
            // search, the outer one parsing and logging; the finally still runs after either
            // return.
            try
            {
                tranLog.SERVICE_CODE = SERVICECODE;
                parseChannelProxyRequest(SERVICECODE, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string mqResponse = "";
                    SendToOIS(ref header, out mqResponse, SERVICECODE);
                    CustProductInfoResponse = (CustomerProductInfoResponseDTO)prepareChannelProxyResponse(typeof(CustomerProductInfoResponseDTO), SERVICECODE, "CC");

                    // Instruments is copied into a List so that List.Find can be used for the
                    // search.
                    List<ProductInfo> cards = CustProductInfoResponse.Instruments.ToList();

                    // Compares the four characters at zero-based positions 1 to 4 and the six at
                    // positions 11 to 16, ignoring position 0 and positions 5 to 10; for example
                    // cardNo "01234******567890" matches a stored "91234000000567890" because
                    // "1234" and "567890" agree. Both strings need at least 17 characters for
                    // these substrings.
                    var card = cards.Find(x => x.Number.Substring(1, 4) == cardNo.Substring(1, 4) && x.Number.Substring(11, 6) == cardNo.Substring(11, 6));

                    // Returns the full stored number of the first matching instrument in list
                    // order.
                    return card.Number;
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null)
                        Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                    // Inner failures also yield an empty string after the header is marked, so
                    // callers must check header as well as the returned value.
                    return "";
                }
            }
            catch (Exception ex)
            {
                Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                if (ex.InnerException != null)
                    Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                setExceptionError(ref header);
                // Parsing or transaction-log failures return an empty string and leave the out
                // response as the empty DTO.
                return "";
            }
            finally
            {
                // Executes after the return value has been chosen, so the log update and
                // freeResources happen on every exit path.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region TransferPayment

        /// <summary>
        /// Validates a funds transfer with validateTransferPaymentHelper and, only when that leaves
        /// ProcessedOKError in header, runs the customer limit check with the amount's equivalent
        /// value before building the response.
        /// </summary>
        public void ValidateFundsTransfer(ref ChannelHeader header, ValidateFundsTransferRequestDTO ValidateFundsTransferRequest, out ValidateFundsTransferResponseDTO ValFundsTransferResponse)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "ValidateFundsTransfer";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            ValFundsTransferResponse = new ValidateFundsTransferResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_VAL_FUNDS_TRANSFER"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        // Takes header by ref; its resulting error code decides whether the limit
                        // check below runs.
                        validateTransferPaymentHelper(ref header);
                        if (header.error.ErrorCode.Equals(ProcessedOKError))
                        {
                            // These values are read from _moManager, so they come from the parsed
                            // request and whatever the validation helper placed there; the segment
                            // code is described by the log line below as coming from the backend.
                            string cif = _moManager.getFieldValue("IntCIF");
                            string amount = _moManager.getFieldValue("IntKDEquivalent");
                            string marketSegment = _moManager.getFieldValue("IntMarketSegmentCode");
                            string limitKey = prepareTransfLimitKey(header.ChannelID, SERVICECODE, marketSegment);
                            Logger.logDebug(className, methodName, "Market Segment Received from backend [" + marketSegment + "]");
                            // Uses IntKDEquivalent as the amount, while ExecuteFundsTransfer uses
                            // IntTransferAmount; the helper also receives header by ref.
                            bool isCusomterLimitVerified = verifyCustomerLimitHelper(ref header, cif, marketSegment, SERVICECODE, amount);
                        }
                        // Prepared whether or not validation or the limit check succeeded, so the
                        // response reflects whatever error header now holds.
                        ValFundsTransferResponse = (ValidateFundsTransferResponseDTO)prepareChannelProxyResponse(typeof(ValidateFundsTransferResponseDTO), SERVICECODE, "CC");
                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                // Logs which of _dtoManager, its element list, tranLogger and tranLog are null
                // before the update, so a failure inside the finally can be traced from the debug
                // log.
                Logger.logDebug(className, methodName, "Updating TranLog", FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                if (_dtoManager == null)
                {
                    Logger.logDebug(className, methodName, "_dtoManager is null", FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                }
                else
                {
                    if (_dtoManager._internalMessageElements == null)
                        Logger.logDebug(className, methodName, "_dtoManager elements is null", FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    else
                        Logger.logDebug(className, methodName, "elements count [" + _dtoManager._internalMessageElements.Count().ToString() + "]", FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                }
                if (tranLogger == null)
                    Logger.logDebug(className, methodName, "tran logger is null", FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                else
                {
                    if (tranLog == null)
                        Logger.logDebug(className, methodName, "tran log is null", FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                }
                // Same update as the other methods; the diagnostic checks above do not skip it
                // when something is null.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Executes a funds transfer through transferPaymentHelper and, on success, passes the
        /// transfer amount to updateCustomerLimitHelper before building the response.
        /// </summary>
        public void ExecuteFundsTransfer(ref ChannelHeader header, FundsTransferRequestDTO FundsTransferRequest, out FundsTransferResponseDTO FundsTransferResponse)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "ExecuteFundsTransfer";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            FundsTransferResponse = new FundsTransferResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_EXECUTE_FUNDS_TRANSFER"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        // The false argument is a fixed flag for this call; header comes back
                        // carrying the outcome that gates the limit update.
                        transferPaymentHelper(ref header, false);
                        if (header.error.ErrorCode.Equals(ProcessedOKError))
                        {
                            string cif = _moManager.getFieldValue("IntCIF");
                            // The raw transfer amount is used here rather than IntKDEquivalent,
                            // which the validation methods use.
                            string amount = _moManager.getFieldValue("IntTransferAmount");
                            string marketSegment = _moManager.getFieldValue("IntMarketSegmentCode");
                            string limitKey = prepareTransfLimitKey(header.ChannelID, SERVICECODE, marketSegment);
                            // Unlike verifyCustomerLimitHelper, this helper is not given the
                            // market segment; it receives the customer number, service code and
                            // amount.
                            bool isCusomterLimitUpdated = updateCustomerLimitHelper(ref header, cif, SERVICECODE, amount);
                        }
                        FundsTransferResponse = (FundsTransferResponseDTO)prepareChannelProxyResponse(typeof(FundsTransferResponseDTO), SERVICECODE, "CC");
                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region ValidateBills

        /// <summary>
        /// Validates a bills payment with the same helper and limit check as ValidateFundsTransfer
        /// but under its own service code and response type.
        /// </summary>
        public void ValidateBillsPayment(ref ChannelHeader header, ValidateBillsPaymentRequestDTO ValidateBillsPaymentRequest, out ValidateBillsPaymentResponseDTO ValBillsPaymentResponse)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "ValidateBillsPayment";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            ValBillsPaymentResponse = new ValidateBillsPaymentResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_VAL_BILLS_PAYMENT"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        // The shared validation helper serves both transfers and bills payments;
                        // the service code already set on tranLog and parsed into _moManager
                        // distinguishes them.
                        validateTransferPaymentHelper(ref header);
                        if (header.error.ErrorCode.Equals(ProcessedOKError))
                        {
                            string cif = _moManager.getFieldValue("IntCIF");
                            string amount = _moManager.getFieldValue("IntKDEquivalent");
                            string marketSegment = _moManager.getFieldValue("IntMarketSegmentCode");
                            string limitKey = prepareTransfLimitKey(header.ChannelID, SERVICECODE, marketSegment);
                            bool isCusomterLimitVerified = verifyCustomerLimitHelper(ref header, cif, marketSegment, SERVICECODE, amount);
                        }
                        ValBillsPaymentResponse = (ValidateBillsPaymentResponseDTO)prepareChannelProxyResponse(typeof(ValidateBillsPaymentResponseDTO), SERVICECODE, "CC");
                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                // Before the log update, the consumer, credit card and debit card numbers on
                // tranLog are replaced by the output of getMaskCardNumber, so that output is what
                // updateTranLog receives.
                Utility utility = new Utility();
                tranLog.CONSUMER_NUMBER  = utility.getMaskCardNumber(tranLog.CONSUMER_NUMBER);
                tranLog.CREDIT_CARD_NUMBER = utility.getMaskCardNumber(tranLog.CREDIT_CARD_NUMBER);
                tranLog.DEBIT_CARD_NUMBER = utility.getMaskCardNumber(tranLog.DEBIT_CARD_NUMBER);

                // Runs after the replacement above; moving it earlier would log the values as they
                // stood before getMaskCardNumber.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region FNS
        /// <summary>
        /// Signs a user on at the FNS backend; there is no response DTO, so header is the only
        /// result the caller receives.
        /// </summary>
        public void DoFNSUserSignOn(ref ChannelHeader header, FNSUserSignOnRequestDTO FNSUserSignOnRequest)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "DoFNSUserSignOn";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            TransactionLogger tranLogger = new TransactionLogger();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_FNS_USER_SIGN_ON"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        // Goes through SendToFNS rather than SendToOIS, and nothing is prepared
                        // from its reply here.
                        SendToFNS(ref header, out mqResponse, SERVICECODE);
                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null)
                            Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        // Failures surface to the caller only as the header error set here.
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Signs a user off at the FNS backend with the same steps as DoFNSUserSignOn, differing
        /// only in the configured service code.
        /// </summary>
        public void DoFNSUserSignOff(ref ChannelHeader header, FNSUserSignOffRequestDTO FNSUserSignOffRequest)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "DoFNSUserSignOff";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            TransactionLogger tranLogger = new TransactionLogger();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_FNS_USER_SIGN_OFF"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        // As with sign-on, success or failure is visible only through header after
                        // this call.
                        SendToFNS(ref header, out mqResponse, SERVICECODE);
                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null)
                            Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region Ministry Salaries
        /// <summary>
        /// Requests ministry salary data from the OIS backend and maps the reply into
        /// MinistrySalaryResponseDTO without extra processing.
        /// </summary>
        public void GetMinistrySalary(ref ChannelHeader header, MinistrySalaryRequsetDTO MinistrySalaryRequest, out MinistrySalaryResponseDTO MinistryResponse)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "GetMinistrySalary";
            Logger.logDebug(className, methodName, "**********Entered Method**********");

            MinistryResponse = new MinistrySalaryResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string SERVICECODE = ConfigurationManager.AppSettings["SERVICECODE_GET_MINISTRY_SALARIES"];
            Logger.logDebug(className, methodName, "Processing Message");
            try
            {
                try
                {
                    tranLog.SERVICE_CODE = SERVICECODE;
                    parseChannelProxyRequest(SERVICECODE, "CC");
                    tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                    try
                    {
                        string mqResponse = "";
                        // The header error code is not checked here; prepareChannelProxyResponse
                        // runs on both success and error replies.
                        SendToOIS(ref header, out mqResponse, SERVICECODE);
                        MinistryResponse = (MinistrySalaryResponseDTO)prepareChannelProxyResponse(typeof(MinistrySalaryResponseDTO), SERVICECODE, "CC");

                    }
                    catch (Exception ex)
                    {
                        Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                        // Leaves MinistryResponse as the empty DTO when the call or mapping fails.
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    if (ex.InnerException != null) Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), FENVIVIA.Core.Logger.LOGLEVEL.DEBUG);
                    setExceptionError(ref header);
                }
            }
            finally
            {
                // As in every method here, the transaction log is updated from _dtoManager before
                // freeResources runs.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }
        #endregion
    }
}
