/*
 * Serves customer, loan, standing order, card and prepaid card queries and a debit card stop as
 * service operations, all built on one template. Each reads its service code from app settings,
 * records it on the shared tranLog field, parses the request into _moManager and logs it. It then
 * calls the back office through SendToOIS or a dedicated helper, and casts the result of
 * prepareChannelProxyResponse to its response DTO. Exceptions caught in either try block become an
 * error on the header through setExceptionError. A finally block completes the transaction log
 * from _dtoManager before freeResources, and GetCCPreviousStatement alone edits the reply before
 * the response is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Configuration;

using FENVIVIA.EAI.FENVIVIAQueue;

using System.Xml.Linq;

using FENVIVIA.EAI.Utilities;
using FENVIVIA.EAI.Log;

using FENVIVIA.EAI.WELBELOR.Entity;


using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Loan;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.CreditCard;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    public partial class ChannelProxyService : BPE.AUBBPELibrary, IChannelProxyService
    {
        /// <summary>
        /// Returns customer details. Like every operation here it parses the request, logs it,
        /// calls the back office, builds the response DTO and always completes the transaction log.
        /// </summary>
        public void GetCustomerInformation(ref ChannelHeader header, CustomerInformationRequsetDTO CustomerInformationRequest, out CustomerInformationResponseDTO CustomerInformationResponse)
        {
            // The name comes from the runtime type, so if this class is subclassed the log lines
            // carry the derived type's full name, namespace included, rather than
            // ChannelProxyService.
            string CLASS_NAME = this.GetType().FullName.ToString();
            // This is a literal, so it must be edited by hand if the method is renamed; otherwise
            // every log line for this operation keeps the old name.
            string methodName = "GetCustomerInformation";

            // Marks entry in the debug log. The matching exit line is written in the finally
            // block, so it follows both successful and failed calls.
            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            // The out parameter is set at once, so on any failure the caller gets an empty DTO and
            // the error lies in the header.
            CustomerInformationResponse = new CustomerInformationResponseDTO();
            // A new logger is made for each call, but the tranLog record it writes to is an
            // instance field passed by ref. The entries made here therefore land on an object held
            // by the class, not by this method.
            TransactionLogger tranLogger = new TransactionLogger();

            // A missing app setting gives a null service code, which is then passed on to parsing,
            // logging and the send.
            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_CUSTOMER_INFORMATION"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            // Everything that can fail sits under this block or the nested one, and neither catch
            // rethrows. Failures from these steps reach the caller only through the header.
            try
            {
                // The service code goes on the transaction log before parsing, so the log still
                // carries it if parsing throws.
                tranLog.SERVICE_CODE = serviceCode;
                // Parsing fills _moManager._internalMessageElements, which addtoTranLog reads on
                // the next line, so the parse must come first.
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                // The nested try separates failures after the request was logged from failures
                // during parsing and logging. Both catches log the same text and set the same
                // header error, so the difference shows only in whether addtoTranLog ran.
                try
                {
                    string Message = "";
                    // This operation goes through its own helper rather than SendToOIS.
                    this.getCustomerInformationHelper(ref header);

                    // The explicit cast throws InvalidCastException if another type comes back,
                    // and the inner catch turns that into the header error while the empty DTO is
                    // kept. A null result passes the cast and replaces the empty DTO with null.
                    CustomerInformationResponse = (CustomerInformationResponseDTO)this.prepareChannelProxyResponse(typeof(CustomerInformationResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    // Only the exception's own message and that of its direct inner exception are
                    // logged, both at ERROR level. Deeper inner exceptions and the stack trace are
                    // not passed to the logger.
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    // The inner catch covers the back office call and building the response; the
                    // request has already been logged.
                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers parsing and the first log entry. Either failure sets the
                // same error on the header.
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                // Runs on success and on failure alike, so every call gets its transaction log
                // completed. It reads the internal elements before freeResources, so the two calls
                // must stay in this order.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                // Releases the per-call message state only after the transaction log has been
                // updated from it.
                freeResources();
                // This is the last statement in the finally block and comes after freeResources,
                // so it is skipped only if updateTranLog or freeResources throws.
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        #region LOAN

        /// <summary>
        /// Returns a loan summary through its own helper rather than SendToOIS.
        /// </summary>
        public void GetLoanSummary(ref ChannelHeader header, LoanSummaryRequsetDTO LoanSummaryRequest, out LoanSummaryResponseDTO LoanSummaryResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetLoanSummary";
            
            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            // Assigning the out parameter before any try block meets the C# rule that an out
            // parameter must be set on every return path, including paths that pass through a
            // catch.
            LoanSummaryResponse = new LoanSummaryResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            // Each operation reads its own key. The value serves both as the tranLog service code
            // and as the code handed to parsing and to response building.
            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_LOAN_SUMMARY"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                // The second argument is the same "CC" string in every operation here, so only the
                // service code tells the parser which request it is handling.
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    // This operation goes through its own helper rather than SendToOIS.
                    this.getLoanSummaryHelper(ref header);

                    // The helper is called only for its effects on the header and on instance
                    // state, since nothing it returns is kept. The response is then built from
                    // that state.
                    LoanSummaryResponse = (LoanSummaryResponseDTO)this.prepareChannelProxyResponse(typeof(LoanSummaryResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    // A failure in getLoanSummaryHelper or in building the response ends here,
                    // after the request has already been written to the transaction log.
                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns a loan payment schedule, sending the request to OIS under its service code.
        /// </summary>
        public void GetLoanPaymentSchedule(ref ChannelHeader header, LoanPaymentScheduleRequsetDTO LoanPayScheduleRequest, out LoanPaymentScheduleResponseDTO LoanPayScheduleResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetLoanPaymentSchedule";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            LoanPayScheduleResponse = new LoanPaymentScheduleResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_LOAN_PAYMENT_SCHEDULE"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                // If parsing throws, addtoTranLog on the next line never runs, so the transaction
                // log carries the service code but none of the request elements.
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    // Sends the parsed request under this service code; the reply is read back
                    // from the internal message when the response is prepared.
                    this.SendToOIS(ref header, out Message, serviceCode);

                    // If SendToOIS throws, this line is skipped and the caller receives the empty
                    // DTO created at the top of the method.
                    LoanPayScheduleResponse = (LoanPaymentScheduleResponseDTO)this.prepareChannelProxyResponse(typeof(LoanPaymentScheduleResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                // This is reached only when parsing or addtoTranLog throws. SendToOIS has not run
                // yet, so nothing was sent to the back office for this call.
                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region ACCOUNT

        /// <summary>
        /// Returns a standing order summary from the back office.
        /// </summary>
        public void GetStandingOrderSummary(ref ChannelHeader header, StandingOrderSummaryRequsetDTO SOSummaryRequest, out StandingOrderSummaryResponseDTO SOSummaryResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetStandingOrderSummary";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            SOSummaryResponse = new StandingOrderSummaryResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            // The app setting key shortens standing order to SO, so search the config for this
            // exact key rather than for the method name.
            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_SO_SUMMARY"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    // The header is passed by ref, so changes SendToOIS makes to it persist. They
                    // reach the caller unless a later throw lets setExceptionError overwrite them.
                    this.SendToOIS(ref header, out Message, serviceCode);

                    SOSummaryResponse = (StandingOrderSummaryResponseDTO)this.prepareChannelProxyResponse(typeof(StandingOrderSummaryResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region CARD

        /// <summary>
        /// Returns a credit card summary from the back office.
        /// </summary>
        public void GetCreditCardSummary(ref ChannelHeader header, CreditCardSummaryRequsetDTO CreditCardSummaryRequest, out CreditCardSummaryResponseDTO CreditCardSummaryResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetCreditCardSummary";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            CreditCardSummaryResponse = new CreditCardSummaryResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_CREDIT_CARD_SUMMARY"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                // Parse failures go to the outer catch. That catch sets the same header error as
                // the inner one, but addtoTranLog has been skipped.
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    this.SendToOIS(ref header, out Message, serviceCode);

                    // The DTO type must match what prepareChannelProxyResponse builds for this
                    // service code. A mismatch appears only at run time, as an
                    // InvalidCastException handled by the inner catch.
                    CreditCardSummaryResponse = (CreditCardSummaryResponseDTO)this.prepareChannelProxyResponse(typeof(CreditCardSummaryResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns the previous credit card statement for the card named in the request, with the
        /// other cards in the back office reply stripped out.
        /// </summary>
        public void GetCCPreviousStatement(ref ChannelHeader header, CCPreviousStatementRequsetDTO CCPreviousStmtRequest, out CCPreviousStatementResponseDTO CCPreviousStatementResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetCCPreviousStatement";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            // This DTO stays empty if the masking, the filtering or any earlier step throws,
            // because the assignment further down is then never reached.
            CCPreviousStatementResponse = new CCPreviousStatementResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_CC_PREVIOUS_STMT"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    this.SendToOIS(ref header, out Message, serviceCode);

                    // The filtering has to run after SendToOIS has filled the internal message
                    // with the reply and before prepareChannelProxyResponse builds the DTO from
                    // it. Otherwise the response would list every card in the reply.
                    List<XElement> _creditCardList = this._moManager.getXElement("IntCreditCard");
                    // If this returns null, the Substring calls below throw
                    // NullReferenceException, and the inner catch handles it like any other
                    // failure.
                    String requestCreditCard = _moManager.getFieldValue("IntCreditCardNumber");

                    // Masks the requested card number as the first four digits, eight X
                    // characters, then the four digits at positions 12 to 15, so it can be
                    // compared with the masked IntCardNumber values in the reply. For example,
                    // "1234567812345678" becomes "1234XXXXXXXX5678". A number shorter than 16
                    // characters makes Substring throw ArgumentOutOfRangeException. The inner
                    // catch then sets the error header and the response stays empty.
                    requestCreditCard = requestCreditCard.Substring(0, 4) + "XXXXXXXX" + requestCreditCard.Substring(12, 4);
                    // Keeps the cards whose masked number differs from the requested one; these
                    // are the ones to drop. Every IntCreditCard element must have an IntCardNumber
                    // child, or Element returns null and .Value throws.
                    _creditCardList = _creditCardList.Where(e => e.Element("IntCardNumber").Value != requestCreditCard).ToList();
                    // Removes those other cards from the internal message so the response carries
                    // only the requested card. XElement does not override Equals, so Contains
                    // matches by reference and removes only these exact element instances.
                    _moManager._internalMessageElements.RemoveAll(x => _creditCardList.Contains(x));

                    // Trace: reply cards masked 1111XXXXXXXX2222 and 1234XXXXXXXX5678 with request
                    // 1234567812345678 put only the first in the removal list, so the response
                    // carries the second. If no reply card matches, every element getXElement
                    // returned is in that list. Two cards that share the masked form are both
                    // kept.
                    CCPreviousStatementResponse = (CCPreviousStatementResponseDTO)this.prepareChannelProxyResponse(typeof(CCPreviousStatementResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                // This reads _dtoManager, not _moManager. The transaction log is therefore
                // completed from a different element list than the one logged at the start of the
                // call and filtered above.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns the current credit card statement as the back office sends it, with no card
        /// filtering.
        /// </summary>
        public void GetCCCurrentStatement(ref ChannelHeader header, CCCurrentStatementRequsetDTO CCCurrentStmtRequest, out CCCurrentStatementResponseDTO CCCurrentStatementResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetCCCurrentStatement";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            CCCurrentStatementResponse = new CCCurrentStatementResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_CC_CURRENT_STMT"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    // Unlike GetCCPreviousStatement, no card number is read from the request here,
                    // so a request without IntCreditCardNumber does not fail at this step.
                    this.SendToOIS(ref header, out Message, serviceCode);

                    CCCurrentStatementResponse = (CCCurrentStatementResponseDTO)this.prepareChannelProxyResponse(typeof(CCCurrentStatementResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Returns the current prepaid card statement. The request is parsed under the same "CC"
        /// setting as the other operations.
        /// </summary>
        public void GetPPCurrentStatement(ref ChannelHeader header, PPCurrentStatementRequsetDTO PPCurrentStmtRequest, out PPCurrentStatementResponseDTO PPCurrentStatementResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetPPCurrentStatement";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            PPCurrentStatementResponse = new PPCurrentStatementResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            // Apart from the DTO types, this key is the only thing that sets this method apart
            // from GetCCCurrentStatement.
            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_PP_CURRENT_STMT"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    this.SendToOIS(ref header, out Message, serviceCode);

                    PPCurrentStatementResponse = (PPCurrentStatementResponseDTO)this.prepareChannelProxyResponse(typeof(PPCurrentStatementResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        #endregion

        #region DEBIT CARD

        /// <summary>
        /// Returns a debit card summary from the back office.
        /// </summary>
        public void GetDebitCardSummary(ref ChannelHeader header, DebitCardSummaryRequsetDTO DebitCardSummaryRequest, out DebitCardSummaryResponseDTO DebitCardSummaryResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "GetDebitCardSummary";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            DebitCardSummaryResponse = new DebitCardSummaryResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_GET_DEBIT_CARD_SUMMARY"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    this.SendToOIS(ref header, out Message, serviceCode);

                    DebitCardSummaryResponse = (DebitCardSummaryResponseDTO)this.prepareChannelProxyResponse(typeof(DebitCardSummaryResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    // Failure is reported only through the header, and DebitCardSummaryResponse
                    // stays the empty DTO created at the top of the method.
                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                this.setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Asks the back office to stop a debit card. A failure anywhere leaves an empty response
        /// DTO, so the outcome can only be read from the header.
        /// </summary>
        public void StopDebitCard(ref ChannelHeader header, StopDebitCardRequsetDTO StopDebitCardRequest, out StopDebitCardResponseDTO StopDCResponse)
        {
            string CLASS_NAME = this.GetType().FullName.ToString();
            string methodName = "StopDebitCard";

            Core.Logger.logDebug(CLASS_NAME, methodName, "**********Entered Method**********");

            // Set at once, so the caller receives an empty object rather than an unassigned one
            // when any step throws before the response is built.
            StopDCResponse = new StopDebitCardResponseDTO();
            TransactionLogger tranLogger = new TransactionLogger();

            string serviceCode = System.Configuration.ConfigurationManager.AppSettings["SERVICECODE_STOP_DEBIT_CARD"];
            Core.Logger.logDebug(CLASS_NAME, methodName, "Processing Message");

            try
            {
                tranLog.SERVICE_CODE = serviceCode;
                this.parseChannelProxyRequest(serviceCode, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                try
                {
                    string Message = "";
                    // If this send throws, the header carries the exception error. Nothing here
                    // shows whether the card was stopped before the error.
                    this.SendToOIS(ref header, out Message, serviceCode);

                    // The response is prepared only after SendToOIS has returned. If preparing
                    // throws at that point, the send has already completed, yet the caller sees
                    // the same exception error on the header.
                    StopDCResponse = (StopDebitCardResponseDTO)this.prepareChannelProxyResponse(typeof(StopDebitCardResponseDTO), serviceCode, "CC");

                }
                catch (Exception ex)
                {
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                    if (ex.InnerException != null)
                        Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                    this.setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Core.Logger.logDebug(CLASS_NAME, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);

                // This is reached when parsing or the first log entry fails. SendToOIS was never
                // called in that case, so no stop request went out for this call.
                this.setExceptionError(ref header);
            }
            finally
            {
                // Runs even when the stop failed, so a failed stop still ends with updateTranLog
                // called on its transaction log.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Core.Logger.logDebug(CLASS_NAME, methodName, "**********Existing Message**********");
            }
        }

        #endregion
    }
}
