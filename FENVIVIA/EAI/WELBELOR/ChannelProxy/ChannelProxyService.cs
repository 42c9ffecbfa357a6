/*
 * Exposes channel operations that each turn a channel request into a back-end call or a record
 * lookup, then write the outcome into the ref ChannelHeader's error fields and an out DTO.
 * GetPrepaidCardBalance uses ccSummaryHelper, which builds the inquiry XML through
 * prepareCCInquiryRequest, sends it over a SOAP client and returns the card list.
 * CheckCustomerStatus resolves an account or card number to a CIF through base-class helpers, then
 * looks the CIF up in CustomerPINInfo. prepareBillPaymentRequest and SendToLocalSAF build a
 * bill-payment message and a store-and-forward record. The methods share inherited per-request
 * state: _moManager holds the parsed message fields and tranLog holds the transaction log row.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

using FENVIVIA.Core;
using FENVIVIA.EAI.Utilities;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.Entity.Log;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Entity.Constants;
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.WELBELOR.Messaging;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    /// <summary>
    /// Module           : Channel Proxy
    /// Description      : This module acts as the Channel Proxy Service. The methods defined out here are reusable across all Channels
    /// </summary>
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {
		/// <summary>
		/// Finds one card from the customer's credit-card summary whose last four digits match the
		/// requested card, and returns its balances as a single PPCardDetail. The header carries
		/// the outcome: ProcessedOKError on success, the exception error on any failure or if no
		/// card matches. The out response is created first, so callers always get a non-null DTO,
		/// even when PPCards is left unset.
		/// </summary>
		public void GetPrepaidCardBalance(ref ChannelHeader header, Messaging.DTO.Card.Prepaid.CardBalanceRequestDTO CardBalanceRequest, out Messaging.DTO.Card.Prepaid.CardBalanceResponseDTO CardBalanceResponse)
        {
            // Component and operation names tag every log line this method writes.
            string component = this.GetType().FullName.ToString();
            string operation = "GetPrepaidCardBalance";
            Logger.logDebug(component, operation, "**********Entered Method**********");

            // Created before any work so the out parameter is assigned on every path, including
            // the exception paths.
            CardBalanceResponse = new Messaging.DTO.Card.Prepaid.CardBalanceResponseDTO();

            TransactionLogger tranLogger = new TransactionLogger();
            // The service code comes from appSettings; a missing key gives null, which is then
            // passed on as the service code.
            string SERVICECODE_GET_PP_BALANCE_REQUEST = ConfigurationManager.AppSettings["SERVICECODE_GET_PP_BALANCE_REQUEST"];

            Logger.logDebug(component, operation, "Processing Message");
            try
            {
                // tranLog is the inherited log row; this method does not reset it, so fields
                // already on it stay in place.
                tranLog.SERVICE_CODE = SERVICECODE_GET_PP_BALANCE_REQUEST;

                // Parses the incoming request under this service code with the "CC" tag. It must
                // run before the _moManager field reads and before addtoTranLog, which reads
                // _moManager._internalMessageElements.
                parseChannelProxyRequest(SERVICECODE_GET_PP_BALANCE_REQUEST, "CC");
                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                // The inner try covers the inquiry and the matching. Failures in parsing or in the
                // initial log write go to the outer catch instead; both catches set the same
                // exception error.
                try
                {
                    string strMessage = "";
                    // Values parsed into _moManager take priority. The DTO's CIFNumber and card_no
                    // are used only when the parsed value is the empty string.
                    string cardNumber = _moManager.getFieldValue("IntCardNumber");
                    string cifNumber = _moManager.getFieldValue("IntCIFNumber");

                    if (cifNumber == "")
                        cifNumber = CardBalanceRequest.CIFNumber;

                    if (cardNumber == "")
                        cardNumber = CardBalanceRequest.card_no;

                    Messaging.CCInquiry.CC_SUMMARY_RQ ccSummaryRequest = new Messaging.CCInquiry.CC_SUMMARY_RQ();
                    
                    Messaging.CCInquiry.CC_SUMMARY_RS ccSummaryResponse;
                    bool isRequestedCardFound = false;

                    // The CIF is stored on the header because prepareCCInquiryRequest copies
                    // header.CustomerID into both CustNIN and CustID of the inquiry.
                    header.CustomerID = cifNumber;
                    Logger.logDebug(component, operation, "############################################ " + cifNumber);

                    // A false return covers a missing response header, a non-OK back-end code and
                    // any exception inside the helper. In each case this method sets the exception
                    // error itself, so the header ends in the error state even when the helper
                    // returned early without setting it.
                    if (ccSummaryHelper(ref header, ccSummaryRequest, out ccSummaryResponse))
                    {
                        // On success the helper returns the back-end's getResponse object, which
                        // can still be null if the response body had none.
                        if (ccSummaryResponse == null)
                        {
                            Logger.logDebug(component, operation, "Failed to get balance.");
                            setExceptionError(ref header);
                        }
                        else
                        {
                            Utility util = new Utility();

                            // ccSummaryHelper maps ProcessedOKError onto the header on its success
                            // path, so this check normally passes once the helper returns true.
                            if (header.error.ErrorCode == ProcessedOKError)
                            {
                                Logger.logDebug(component, operation, "Looping through Cards.");

                                // A null Card list throws here, and the inner catch turns it into
                                // the exception error.
                                foreach (Messaging.CCInquiry.Card card in ccSummaryResponse.Card)
                                {
                                    Logger.logDebug(component, operation, "Card No : " + card.No);
                                    // Only the four characters from index 12 are compared. For a
                                    // 16-digit number such as 4000123412345678 that is "5678". A
                                    // number shorter than 16 characters, on either side, throws
                                    // ArgumentOutOfRangeException, which ends in the inner catch.
                                    if (card.No.Substring(12, 4) == cardNumber.Substring(12, 4))
                                    {
                                        Logger.logDebug(component, operation, "Found Requested Card : " + card.No);

                                        isRequestedCardFound = true;

                                        Logger.logDebug(component, operation, "Creating response for Card : " + card.No);

                                        // The array is rebuilt on each match, so if several cards
                                        // share the same last four digits, the last one in the
                                        // list wins.
                                        CardBalanceResponse.PPCards = new Messaging.DTO.Card.Prepaid.PPCardDetail[1];
                                        CardBalanceResponse.PPCards[0] = new Messaging.DTO.Card.Prepaid.PPCardDetail();
                                        // Each back-end field is copied with null mapped to the
                                        // empty string, so every response field is non-null.
                                        // Several values are written to two fields each, such as
                                        // Status to CardStatus and card_status, so both field
                                        // names carry the same value.
                                        CardBalanceResponse.PPCards[0].CardName = card.HolderName != null ? card.HolderName : "";
                                        CardBalanceResponse.PPCards[0].CardType = card.Type != null ? card.Type : "";
                                        CardBalanceResponse.PPCards[0].CardStatus = card.Status != null ? card.Status : "";
                                        CardBalanceResponse.PPCards[0].card_status = card.Status != null ? card.Status : "";
                                        CardBalanceResponse.PPCards[0].card_currency = card.CcyCode != null ? card.CcyCode : "";
                                        CardBalanceResponse.PPCards[0].Currency = card.CcyCode != null ? card.CcyCode : "";
                                        CardBalanceResponse.PPCards[0].CardLimit = card.Lmt != null ? card.Lmt : "";
                                        CardBalanceResponse.PPCards[0].card_limit = card.Lmt != null ? card.Lmt : "";
                                        CardBalanceResponse.PPCards[0].AmountUtilized = card.AmtUtil != null ? card.AmtUtil : "";
                                        CardBalanceResponse.PPCards[0].AvailableLimit = card.AvailBal != null ? card.AvailBal : "";
                                        CardBalanceResponse.PPCards[0].outstanding_balance = card.OsBal != null ? card.OsBal : "";
                                        CardBalanceResponse.PPCards[0].statement_outstanding_balance = card.OsBalBase != null ? card.OsBalBase : "";
                                        CardBalanceResponse.PPCards[0].TransPendingAmount = card.PendingAmt != null ? card.PendingAmt : "";
                                        CardBalanceResponse.PPCards[0].PastDueAmount = card.AmtPasDue != null ? card.AmtPasDue : "";
                                        CardBalanceResponse.PPCards[0].past_due_amount = card.AmtPasDue != null ? card.AmtPasDue : "";
                                        CardBalanceResponse.PPCards[0].NoofPastDues = card.NoOfPasDue != null ? card.NoOfPasDue : "";
                                        CardBalanceResponse.PPCards[0].DueAmount = card.MinAmtDue != null ? card.MinAmtDue : "";
                                    }
                                }

                                // No match leaves PPCards unset and turns the header into the
                                // exception error, even though the back-end call itself succeeded.
                                if (isRequestedCardFound == true)
                                {
                                    Logger.logDebug(component, operation, "Got Requested Card Balances.");
                                }
                                else
                                {
                                    Logger.logDebug(component, operation, "Failed to get balance.");
                                    setExceptionError(ref header);
                                }
                            }
                            else
                            {
                                Logger.logDebug(component, operation, "Failed to get balance.");
                                setExceptionError(ref header);
                            }
                        }
                    }
                    else
                    {
                        Logger.logDebug(component, operation, "Failed to get balance.");
                        setExceptionError(ref header);
                    }
                }
                catch (Exception ex)
                {
                    Logger.logDebug(component, operation, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);

                    if (ex.InnerException != null)
                        Logger.logDebug(component, operation, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);

                    setExceptionError(ref header);
                }
            }
            catch (Exception ex)
            {
                Logger.logDebug(component, operation, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);

                if (ex.InnerException != null)
                    Logger.logDebug(component, operation, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);

                setExceptionError(ref header);
            }
            finally
            {

                // updateTranLog reads _moManager._internalMessageElements, so it is placed before
                // freeResources. The finally block runs on every exit, including both catches.
                tranLogger.updateTranLog(ref tranLog, _moManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(component, operation, "**********Existing Message**********");
            }
        }
        #region **************************** BILL PAYMENT ************************************
        /// <summary>
        /// Builds the bill-payment request XML. Header values come from the "BillPayment"
        /// configuration section and from the channel header; body values are copied from the given
        /// request. A missing section or key makes the ToString calls throw NullReferenceException.
        /// There is no catch here, so the exception goes to the caller.
        /// </summary>
        private string prepareBillPaymentRequest(ref ChannelHeader _header, Messaging.BillPayment.BILL_PAYMENT_RQ request)
        {
            string _component = base.GetType().FullName.ToString();
            string _operation = "prepareBillPaymentRequest";
            string strMessage = "";
            Logger.logDebug(_component, _operation, "**********Entered Method**********");

            #region Populating Request Header

            // GetSection returns null if the section is absent or is not a NameValueCollection,
            // and the first indexer call below then throws.
            NameValueCollection nvc = ConfigurationManager.GetSection("BillPayment") as NameValueCollection;
            Messaging.BillPayment.BillPaymentRequestHeader oHeader = new Messaging.BillPayment.BillPaymentRequestHeader();

            oHeader.MsgType = nvc["MsgType"].ToString();
            oHeader.ReqID = nvc["ReqID"].ToString();
            oHeader.ChSysID = nvc["ChSysID"].ToString();
            oHeader.FuncID = nvc["FuncID"].ToString();
            oHeader.UserID = nvc["UserID"].ToString();
            // The transaction reference is "IVR" followed by a newly generated message ID, so each
            // call produces a new reference.
            oHeader.TxnRef = "IVR" + base.generatedWELBELORMessageID();
            oHeader.CorrTxnRef = nvc["CorrTxnRef"].ToString();
            oHeader.TxnDate = generateWELBELORTimeStamp();
            // The customer ID from the channel header fills both CustNIN and CustID.
            oHeader.CustNIN = _header.CustomerID;
            oHeader.EntID = nvc["EntID"].ToString();
            oHeader.SysID = nvc["SysID"].ToString();
            oHeader.CustID = _header.CustomerID;
            oHeader.TxnStatus = nvc["TxnStatus"].ToString();
            oHeader.SessLang = nvc["SessLang"].ToString();
            oHeader.VerNo = nvc["VerNo"].ToString();
            oHeader.SessToken = nvc["SessToken"].ToString();

            #endregion Populating Request Header

            #region Populating Request Body

            Messaging.BillPayment.BILL_PAYMENT_RQ oBillPaymentRQ = new Messaging.BillPayment.BILL_PAYMENT_RQ();
            // The nested objects are created before their fields are set. On the source side,
            // request.BillInfo, FromAcc and Narrations must be non-null, or the copy throws.
            oBillPaymentRQ.BillInfo = new Messaging.BillPayment.BillInfo();
            oBillPaymentRQ.FromAcc = new Messaging.BillPayment.FromAccReq();
            oBillPaymentRQ.Narrations = new Messaging.BillPayment.Narrations();
            oBillPaymentRQ.BillInfo.Amt = request.BillInfo.Amt;
            oBillPaymentRQ.BillInfo.CcyCode = request.BillInfo.CcyCode;
            oBillPaymentRQ.FromAcc.No = request.FromAcc.No;
            oBillPaymentRQ.Narrations.Narr = request.Narrations.Narr;
            oBillPaymentRQ.Company = request.Company;
            oBillPaymentRQ.CrgAmt = request.CrgAmt;
            oBillPaymentRQ.CrgCcy = request.CrgCcy;
            oBillPaymentRQ.CrgDesc = request.CrgDesc;
            oBillPaymentRQ.EchRate = request.EchRate;
            oBillPaymentRQ.FromAccAmt = request.FromAccAmt;
            oBillPaymentRQ.FromAccCcyCode = request.FromAccCcyCode;
            oBillPaymentRQ.Nickname = request.Nickname;
            oBillPaymentRQ.Note = request.Note;
            oBillPaymentRQ.OneTimePin = request.OneTimePin;
            oBillPaymentRQ.PayeeId = request.PayeeId;
            oBillPaymentRQ.PayType = request.PayType;
            oBillPaymentRQ.Purpose = request.Purpose;
            oBillPaymentRQ.Ref = request.Ref;
            oBillPaymentRQ.Service = request.Service;
            oBillPaymentRQ.SessionId = request.SessionId;
            oBillPaymentRQ.SubscriptionNumber = request.SubscriptionNumber;
            oBillPaymentRQ.ToAccAmt = request.ToAccAmt;
            oBillPaymentRQ.ToAccCcyCode = request.ToAccCcyCode;
            oBillPaymentRQ.UniqueMsgId = request.UniqueMsgId;

            Messaging.BillPayment.BillPaymentRequestBody oRequestBody = new Messaging.BillPayment.BillPaymentRequestBody();
            oRequestBody.sendRequest = oBillPaymentRQ;

            #endregion Populating Request Body

            #region Populating whole WELBELOR Message

            Messaging.BillPayment.WELBELOR_MESSAGE oWELBELORMessage = new Messaging.BillPayment.WELBELOR_MESSAGE();
            oWELBELORMessage.requestMessage = new Messaging.BillPayment.REQUEST_MESSAGE();
            oWELBELORMessage.requestMessage.requestHeader = oHeader;
            oWELBELORMessage.requestMessage.requestBody = oRequestBody;

            Utility oUtil = new Utility();

            // XmlTextWriter with Encoding.UTF8 writes the UTF-8 preamble. Decoding the bytes back
            // with GetString keeps it as a leading U+FEFF character, so the returned string starts
            // with that character before the XML declaration.
            XmlSerializer serializer = new XmlSerializer(typeof(Messaging.BillPayment.WELBELOR_MESSAGE));
            MemoryStream mStream = new MemoryStream();

            System.Xml.XmlWriter writer = new XmlTextWriter(mStream, Encoding.UTF8);
            serializer.Serialize(writer, oWELBELORMessage);
            strMessage = Encoding.UTF8.GetString(mStream.ToArray());

            #endregion Populating whole WELBELOR Message

            return strMessage;
        }

        #endregion *********************** BILL PAYMENT ************************

        #region  SMS NOTIFICATION

        /// <summary>
        /// Writes a card store-and-forward record with status PROCESSING_FAIL and retry count 0.
        /// Its fields come from the transfer values in _moManager. Any exception, from parsing the
        /// stan to the Add call, is swallowed, so the caller gets no sign of whether the record was
        /// stored.
        /// </summary>
        private void SendToLocalSAF(ref ChannelHeader _header, Messaging.DTO.TransferPayment.BillPaymentRequestDTO req, string stan)
        {
            Utility _objUtil = new Utility();

            try
            {
                FENVIVIA.EAI.WELBELOR.Entity.MW.CardSAF.cardSAF objUpdate = new FENVIVIA.EAI.WELBELOR.Entity.MW.CardSAF.cardSAF();
                objUpdate.is_processed = Entity.MW.CardSAF.eCCSAFStatus.PROCESSING_FAIL.ToString();
                // ToShortTimeString keeps only the time of day, in the current culture's format.
                objUpdate.last_retry_time = System.DateTime.Now.ToShortTimeString();
                // The stan argument holds a 14-character date prefix followed by the stan. For a
                // 20-character value, the first 14 characters go to original_icm_date and the last
                // 6 to original_icm_stan. Anything shorter than 14 characters throws, and the
                // exception is swallowed.
                objUpdate.original_icm_stan = stan.Substring(14);
                objUpdate.original_icm_date = stan.Substring(0, 14);
                // generatedSeq must return a numeric string that fits in an int, or int.Parse
                // throws and no record is written.
                objUpdate.recordid = int.Parse(generatedSeq());
                objUpdate.retry_count = 0;

                // fld01 to fld13 are read from _moManager, so the request must already be parsed
                // into it. getFieldValue results go into the record unchanged.
                objUpdate.fld01 = _moManager.getFieldValue("IntCIF");
                objUpdate.fld02 = _moManager.getFieldValue("IntFromAccount");
                objUpdate.fld03 = _moManager.getFieldValue("IntTransferCurrency");
                objUpdate.fld04 = _moManager.getFieldValue("IntFromAccountType");
                objUpdate.fld05 = _moManager.getFieldValue("IntToAccount");
                objUpdate.fld06 = _moManager.getFieldValue("IntDebitAmount");
                objUpdate.fld07 = _moManager.getFieldValue("IntCreditAmount");
                objUpdate.fld08 = _moManager.getFieldValue("IntTransferAmount");
                objUpdate.fld09 = _moManager.getFieldValue("IntCharges");
                objUpdate.fld10 = _moManager.getFieldValue("IntMarketSegmentCode");
                objUpdate.fld11 = _moManager.getFieldValue("IntUtilityService");
                // The utility number is masked with getMaskCardNumber before it is stored; the
                // other fields are stored as read.
                objUpdate.fld12 = _objUtil.getMaskCardNumber(_moManager.getFieldValue("IntUtilityNumber"));
                objUpdate.fld13 = _moManager.getFieldValue("IntDescription");

                objUpdate.service_code = "5010";
                objUpdate.trans_id = generatedWELBELORMessageID();
                // The trans_status "N" and the PROCESSING_FAIL flag mark the new record for later
                // processing by the retry fields' consumer.
                objUpdate.trans_status = "N";
                objUpdate.created_on = System.DateTime.Now.ToString();
                objUpdate.Add();
            }
            catch
            {

            }
        }

        #endregion  SMS NOTIFICATION

        #region CREDIT CARD SUMMARY/INQUIRY

        /// <summary>
        /// Sends the credit-card summary inquiry and decodes the reply. It returns true with rs set
        /// to the response body only when the reply's Return code equals WELBELORProcessedOK. If
        /// the response, responseMessage or responseHeader is null, it returns false, leaves rs as
        /// an empty object and does not touch the header error. A non-OK code sets rs to null and
        /// sets the exception error. Exceptions are logged, set the exception error and return
        /// false.
        /// </summary>
        private bool ccSummaryHelper(ref ChannelHeader _header, Messaging.CCInquiry.CC_SUMMARY_RQ request, out Messaging.CCInquiry.CC_SUMMARY_RS rs)
        {
            string _component = base.GetType().FullName.ToString();
            string _operation = "ccSummaryHelper";
            string strMessage = "";
            bool _status = true;
            // rs is assigned at once to satisfy the out rule. Early false returns leave this empty
            // instance in place.
            rs = new Messaging.CCInquiry.CC_SUMMARY_RS();

            Logger.logDebug(_component, _operation, "**********Entered Method**********");

            // Declared outside the try so the finally block can reach it. It stays null if the
            // client constructor throws.
            AUBSMSService.DataServiceSoapClient _client = null;
            try
            {
                Logger.logDebug(_component, _operation, "####################################################### 0 ");

                // The endpoint configuration name comes from appSettings. A missing key makes
                // ToString throw, and the catch handles it.
                _client = new AUBSMSService.DataServiceSoapClient(ConfigurationManager.AppSettings["AUBSMSSERVICE_BINDING"].ToString());
				
                Logger.logDebug(_component, _operation, "Calling Service [DataServiceSoap] [ProcessRequestString]");
                strMessage = prepareCCInquiryRequest(ref _header, request);
                // Drops the first character, which is the U+FEFF byte-order mark that the UTF-8
                // serialization in prepareCCInquiryRequest puts at the start. The service then
                // receives text that begins with the XML declaration.
                strMessage = strMessage.Substring(1);
                Logger.logDebug(_component, _operation, "####################################################### 1 ");

                Logger.logDebug(_component, _operation, base.PrettyPrint(strMessage));
                Utility oUtil = new Utility();

                Logger.logDebug(_component, _operation, "####################################################### 2 ");
                string response = _client.ProcessRequestString(strMessage);
                Logger.logDebug(_component, _operation, "####################################################### 3 ");
                Logger.logDebug(_component, _operation, "Response [" + base.PrettyPrint(response) + "]");
                Logger.logDebug(_component, _operation, "####################################################### 4 ");
                Messaging.CCInquiry.WELBELOR_MESSAGE welbelorMsgResp = new Messaging.CCInquiry.WELBELOR_MESSAGE();
                Logger.logDebug(_component, _operation, "####################################################### 5 ");
                // DeSerializeXMLAsObject is given the type of a fresh WELBELOR_MESSAGE. Its result
                // is cast back, so a non-matching object type throws InvalidCastException and goes
                // to the catch.
                object res = oUtil.DeSerializeXMLAsObject(welbelorMsgResp.GetType(), response);
                Logger.logDebug(_component, _operation, "####################################################### 6 ");
                welbelorMsgResp = (Messaging.CCInquiry.WELBELOR_MESSAGE)res;

                string responseCode = "";
                string responseDesc = "";

                Logger.logDebug(_component, _operation, "####################################################### 7 " + responseCode + " : " + responseDesc);

                Logger.logDebug(_component, _operation, "####################################################### 8 ");
                // The null checks go level by level. A present header with a null Return is not
                // rejected here: responseCode stays "" and the code comparison below decides the
                // result.
                if (welbelorMsgResp != null)
                {
                    if (welbelorMsgResp.responseMessage != null)
                    {
                        if (welbelorMsgResp.responseMessage.responseHeader != null)
                        {
                            if (welbelorMsgResp.responseMessage.responseHeader.Return != null)
                            {
                                responseCode = welbelorMsgResp.responseMessage.responseHeader.Return.Code;
                                responseDesc = welbelorMsgResp.responseMessage.responseHeader.Return.Desc;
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

                // Close is only reached when the reply has a header. The early returns above leave
                // the client open until the finally block.
                _client.Close();
                if (responseCode == WELBELORProcessedOK)
                {
                    base.mapWELBELORError(ref _header, ProcessedOKError, ProcessedOKErrorDesc);
                    // A null responseBody throws NullReferenceException here and returns false
                    // through the catch, even though the code was OK.
                    rs = welbelorMsgResp.responseMessage.responseBody.getResponse;
                    Logger.logDebug(_component, _operation, "**********Existing Message**********");
                    return true;
                }
                else
                {
                    rs = null;
                    base.setExceptionError(ref _header);
                    Logger.logDebug(_component, _operation, "**********Existing Message**********");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.logDebug(_component, _operation, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);

                if (ex.InnerException != null)
                    Logger.logDebug(_component, _operation, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);

                base.setExceptionError(ref _header);
                return false;
            }
            finally
            {
                // Abort runs on every exit, including after a successful Close, so the channel is
                // always torn down when it was created.
                if (_client != null) _client.Abort();
            }
        }

        /// <summary>
        /// Builds the credit-card summary inquiry XML from the "CCSummaryInfo" configuration
        /// section and the header's CustomerID. The body is a new, empty CC_SUMMARY_RQ, so the
        /// customer is identified only through the header fields. As with bill payment, a missing
        /// section or key throws, and ccSummaryHelper catches it.
        /// </summary>
        private string prepareCCInquiryRequest(ref ChannelHeader _header, Messaging.CCInquiry.CC_SUMMARY_RQ request)
        {
            string _component = base.GetType().FullName.ToString();
            string _operation = "prepareCCInquiryRequest";
            string strMessage = "";
            Logger.logDebug(_component, _operation, "**********Entered Method**********");

            #region Populating Request Header

            NameValueCollection nvc = ConfigurationManager.GetSection("CCSummaryInfo") as NameValueCollection;
            Messaging.CCInquiry.CCInquiryRequestHeader oHeader = new Messaging.CCInquiry.CCInquiryRequestHeader();

            oHeader.MsgType = nvc["MsgType"].ToString();
            oHeader.ReqID = nvc["ReqID"].ToString();
            // ChSysID is a new GUID on each call instead of a configured value, so every inquiry
            // carries a distinct channel system ID.
            oHeader.ChSysID = System.Guid.NewGuid().ToString();
            oHeader.FuncID = nvc["FuncID"].ToString();

            oHeader.UserID = nvc["UserID"].ToString();
            // The same "IVR"-prefixed generated reference scheme as in the bill-payment header.
            oHeader.TxnRef = "IVR" + base.generatedWELBELORMessageID();
            oHeader.CorrTxnRef = nvc["CorrTxnRef"].ToString();
            oHeader.TxnDate = generateWELBELORTimeStamp();
            // header.CustomerID is the CIF that GetPrepaidCardBalance set before the call. It
            // fills both CustNIN and CustID.
            oHeader.CustNIN = _header.CustomerID;
            Logger.logDebug(_component, _operation, "####################################################### CIF " + _header.CustomerID);

            oHeader.EntID = nvc["EntID"].ToString();
            oHeader.SysID = nvc["SysID"].ToString();
            oHeader.CustID = _header.CustomerID;
            oHeader.TxnStatus = nvc["TxnStatus"].ToString();
            oHeader.SessLang = nvc["SessLang"].ToString();
            oHeader.VerNo = nvc["VerNo"].ToString();
            oHeader.SessToken = nvc["SessToken"].ToString();

            #endregion Populating Request Header

            #region Populating Request Body

            // Built fresh and left without fields; only its presence in the body is needed for the
            // serialized message.
            Messaging.CCInquiry.CC_SUMMARY_RQ oCC_SUMMARY_RQ = new Messaging.CCInquiry.CC_SUMMARY_RQ();

            Messaging.CCInquiry.CCInquiryRequestBody oRequestBody = new Messaging.CCInquiry.CCInquiryRequestBody();
            oRequestBody.sendRequest = oCC_SUMMARY_RQ;

            #endregion Populating Request Body

            #region Populating whole WELBELOR Message

            Messaging.CCInquiry.WELBELOR_MESSAGE oWELBELORMessage = new Messaging.CCInquiry.WELBELOR_MESSAGE();
            oWELBELORMessage.requestMessage = new Messaging.CCInquiry.REQUEST_MESSAGE();
            oWELBELORMessage.requestMessage.requestHeader = oHeader;
            oWELBELORMessage.requestMessage.requestBody = oRequestBody;

            Utility oUtil = new Utility();

            XmlSerializer serializer = new XmlSerializer(typeof(Messaging.CCInquiry.WELBELOR_MESSAGE));
            MemoryStream mStream = new MemoryStream();

            // Encoding.UTF8 writes a preamble, so the decoded string starts with U+FEFF.
            // ccSummaryHelper strips that first character before sending.
            System.Xml.XmlWriter writer = new XmlTextWriter(mStream, Encoding.UTF8);
            serializer.Serialize(writer, oWELBELORMessage);
            strMessage = Encoding.UTF8.GetString(mStream.ToArray());

            #endregion Populating whole WELBELOR Message

            return strMessage;
        }

        #endregion CREDIT CARD SUMMARY/INQUIRY

        #region Check Customer Exist

        /// <summary>
        /// Reports a customer's PIN registration status. An account or card number is first
        /// resolved to a CIF; any other identity type is used as given. The result is then looked
        /// up in CustomerPINInfo. A match returns the stored record with some status fields
        /// rewritten. No match returns a placeholder record and CustomerNotRegisteredError. Every
        /// return, early or not, passes through the finally block, which writes the transaction log
        /// update.
        /// </summary>
        public void CheckCustomerStatus(ref ChannelHeader header, Messaging.DTO.CheckCustomerStatusRequsetDTO CustomerStatusReqDTO, out Messaging.DTO.CheckCustomerStatusResponseDTO CustomerStatusResponse)
        {
            string _component = this.GetType().FullName.ToString();
            string _operation = "CheckCustomerStatus";
            Logger.logDebug(_component, _operation, "**********Entered Method**********");
            // tranLog is the inherited log row and is replaced here, so no values from an earlier
            // request carry over.
            tranLog = new TransactionLog();
            TransactionLogger tranLogger = new TransactionLogger();
            Utility util = new Utility();
            string messageID = "";
            string customerID = "";
            string customerIDType = "";
            CustomerStatusResponse = new Messaging.DTO.CheckCustomerStatusResponseDTO();
            try
            {
                messageID = generateMessageID();
                // processHeader runs before the DTO is processed. The DTO step fills customerID
                // and customerIDType by ref, and the branch below depends on them.
                processHeader(ref header);
                processCheckCustomerStatusReqDTO(ref header, ref CustomerStatusReqDTO, ConfigurationManager.AppSettings["SERVICECODE_CHECK_CUSTOMER_STATUS"], ref customerID, ref customerIDType);

                Logger.logDebug(_component, _operation, "Adding to TranLog", Logger.LOGLEVEL.LOGALL);
                tranLogger.addtoTranLog(ref tranLog);

                Logger.logDebug(_component, _operation, "Identity Type [" + customerIDType + "] Identity Number [" + customerID + "]", Logger.LOGLEVEL.LOGALL);
                // Only ACCOUNT_NUMBER and CARD_NUMBER are resolved to a CIF. For every other type
                // the raw identity number is used as the lookup key.
                if (customerIDType.Equals(CustomerIdentityType.ACCOUNT_NUMBER.ToString()))
                {
                    string retCIF = "";
					string retCorporateFlag = "";
                    string retRemedialFlag = "";
                    // The account number is stored in _moManager before
                    // validateAccountNumberHelper is called; the helper takes no account argument.
                    _moManager.setFieldValue("IntAccountNumber", customerID);

                    // A false result returns at once with whatever error the helper set on the
                    // header, and CustomerPINInfo stays null in the response.
                    if (!base.validateAccountNumberHelper(ref header, ref retCIF, ref retCorporateFlag, ref retRemedialFlag))
                    {
                        Logger.logDebug(_component, _operation, "Error fetching Identity Number, returning error", Logger.LOGLEVEL.LOGALL);
                        return;
                    }

                    Logger.logDebug(_component, _operation, "******************* retCorporateFlag = " + retCorporateFlag);
                    CustomerStatusResponse.IsRetailCorporate = retCorporateFlag;

                    Logger.logDebug(_component, _operation, "******************* RemedialFlag = " + retRemedialFlag);
                    CustomerStatusResponse.IsRemedial = retRemedialFlag;
                    // A remedial flag of "L" replaces the retail/corporate flag in the response,
                    // while RESERVED50_1 in the log still gets the original corporate flag.
                    if (retRemedialFlag == "L") {
                        CustomerStatusResponse.IsRetailCorporate = retRemedialFlag;
                    }

                    tranLog.RESERVED50_1 = retCorporateFlag;
                    Logger.logDebug(_component, _operation, "Fetched CIF:" + retCIF, Logger.LOGLEVEL.LOGALL);
                    // The helper can return true and still leave a non-OK header error. In that
                    // case the method stops before the CIF lookup.
                    if (!header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        return;
                    }
                    customerID = retCIF;
                    tranLog.CUSTOMER_ID = retCIF;
                }
                else if (customerIDType.Equals(CustomerIdentityType.CARD_NUMBER.ToString()))
                {
                    string retCIF = "";
                    string retCorporateFlag = "";
                    string retRemedialFlag = "";

                    // As with the account branch, the card number is passed to
                    // validateCardForTPINHelper through _moManager rather than as an argument.
                    _moManager.setFieldValue("IntCardNumber", customerID);

                    if (!base.validateCardForTPINHelper(ref header, ref retCIF, ref retCorporateFlag, ref retRemedialFlag))
                    {
                        Logger.logDebug(_component, _operation, "Error fetching Information, returning error", Logger.LOGLEVEL.LOGALL);
                        return;
                    }
                    
                    CustomerStatusResponse.IsRetailCorporate  = retCorporateFlag;
                    CustomerStatusResponse.IsRemedial = retRemedialFlag;
                    if (retRemedialFlag == "L") {
                        CustomerStatusResponse.IsRetailCorporate = retRemedialFlag;
                    }
					
                    // For cards, the log stores both flags, such as "R - L" when the corporate
                    // flag is "R" and the remedial flag is "L".
                    tranLog.RESERVED50_1 =  retCorporateFlag + " - " + retRemedialFlag;
                    Logger.logDebug(_component, _operation, "Fetched CIF:" + retCIF, Logger.LOGLEVEL.LOGALL);

                    // The extra PIN-generation checks apply only on the ATM network channel. Other
                    // channels go straight to the error check below.
                    if (header.ChannelID == ATMNetworkID)
                    {
                        if (!checkIfTPINGenAllowed(ref header, retCorporateFlag, retRemedialFlag))
                        {
                            Logger.logDebug(_component, _operation, "Returning error", Logger.LOGLEVEL.LOGALL);
                            return;
                        }

                        string jointAccountFlag = _moManager.getFieldValue("IntJointAccountFlag");
                        // The comparison ignores case, so "y" also blocks. A null flag throws
                        // NullReferenceException on ToUpper and ends in the catch with the
                        // exception error.
                        if (jointAccountFlag.ToUpper() == "Y")
                        {
                            Logger.logDebug(_component, _operation, "Joint Accounts Not Allowed for PIN generation");
                            mapFENVIVIAError(ref header, TPINGenRestErrorCode, TPINGenRestErrorDesc);
                            return;
                        }
                    }

                    if (!header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        return;
                    }
                    customerID = retCIF;
                    tranLog.CUSTOMER_ID = retCIF;
                }

                CustomerPINInfo cpiKey = new CustomerPINInfo();
                cpiKey.IDENTITY_NUMBER = customerID;

                // The lookup key is the resolved CIF for account and card identities. A null array
                // means the customer is not registered.
                CustomerPINInfo[] arrCPI = cpiKey.GetRecords();
                if (arrCPI != null)
                {
                    Logger.logDebug(_component, _operation, "################################################## : VALID CUSTOMER", Logger.LOGLEVEL.LOGALL);
                    // Only the first record is used. An empty, non-null array throws
                    // IndexOutOfRangeException and ends in the catch.
                    CustomerStatusResponse.CustomerPINInfo = arrCPI[0];
                    base.mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                    // Convert.ToInt32 returns 0 for a null string and throws FormatException for
                    // non-numeric text. iCustStatus keeps the original stored code for all the
                    // checks below.
                    int iCustStatus = Convert.ToInt32(CustomerStatusResponse.CustomerPINInfo.CUSTOMER_STATUS_CODE);
                    int iPINType = Convert.ToInt32(CustomerStatusResponse.CustomerPINInfo.PIN_TYPE_CODE);

                    // Any status code above 2 has its description cleared, so only the code is
                    // returned for those statuses.
                    if (iCustStatus > 2)
                    {
                        Logger.logDebug(_component, _operation, "################################################## : CUSTOMER STATUS " + iCustStatus.ToString(), Logger.LOGLEVEL.LOGALL);
                        CustomerStatusResponse.CustomerPINInfo.CUSTOMER_STATUS_CODE_DESC = string.Empty;
                    }
                    // Active and inactive customers are reported with the NOT_REGISTERED code. The
                    // header error stays ProcessedOKError, and the check below still sees the
                    // original status.
                    if (iCustStatus == (int)eCustomerStatus.CUST_STATUS_ACTIVE
                        || iCustStatus == (int)eCustomerStatus.CUST_STATUS_INACTIVE)
                    {
                        Logger.logDebug(_component, _operation, "################################################## : CUSTOMER STATUS " + iCustStatus.ToString(), Logger.LOGLEVEL.LOGALL);
                        CustomerStatusResponse.CustomerPINInfo.CUSTOMER_STATUS_CODE = ((int)eCustomerStatus.CUST_STATUS_NOT_REGISTERED).ToString();
                    }

                    // Because iCustStatus still holds the stored value, an ACTIVE customer matches
                    // here even after its code was rewritten above.
                    if (iCustStatus == (int)eCustomerStatus.CUST_STATUS_IVR_BANKED_ONLY ||
                        iCustStatus == (int)eCustomerStatus.CUST_STATUS_IVR_BANKED_PHONE ||
                        iCustStatus == (int)eCustomerStatus.CUST_STATUS_BANKED_ONLY ||
                        iCustStatus == (int)eCustomerStatus.CUST_STATUS_ACTIVE ||
                        iCustStatus == (int)eCustomerStatus.CUST_STATUS_ATM_BANKED_PHONE ||
                        iCustStatus == (int)eCustomerStatus.CUST_STATUS_ATM_ONLY)
                    {
                       Logger.logDebug(_component, _operation, "################################################## : CUSTOMER STATUS " + iCustStatus.ToString(), Logger.LOGLEVEL.LOGALL);

                        string caller = arrCPI[0].AUTHORIZED_BY;

                        // AUTHORIZED_BY null, empty or "1" is reported as "IVR" and "10" as "ATM";
                        // any other value is appended as stored.
                        if(caller == null || caller == "" || caller == "1" )
                            caller = "IVR";
                        else if(caller == "10")
                            caller = "ATM";


                        // Appends the PIN channel to the type description. For a description
                        // "RETAIL" authorized by "10", the result is "RETAIL PIN - ATM". A null
                        // description becomes " PIN - IVR" or similar, since string concatenation
                        // treats null as empty.
                        CustomerStatusResponse.CustomerPINInfo.CUST_TYPE_CODE_DESC += " PIN - " + caller;
                    }
                }
                else
                {
                    Logger.logDebug(_component, _operation, "################################################## : INVALID CUSTOMER", Logger.LOGLEVEL.LOGALL);
                    base.mapFENVIVIAError(ref header, CustomerNotRegisteredError, CustomerNotRegisteredErrorDesc);
                    // The placeholder record gives callers a non-null CustomerPINInfo, with the
                    // not-registered type code and name and the identity number that was looked
                    // up.
                    CustomerStatusResponse.CustomerPINInfo = new CustomerPINInfo();
                    CustomerStatusResponse.CustomerPINInfo.CUST_TYPE_CODE = ((int)eCustomerType.CUST_NOT_REGISTERED).ToString();
                    CustomerStatusResponse.CustomerPINInfo.CUST_TYPE_CODE_DESC = eCustomerType.CUST_NOT_REGISTERED.ToString();
                    CustomerStatusResponse.CustomerPINInfo.IDENTITY_NUMBER = customerID;
                }

                Logger.logDebug(_component, _operation, "**********Existing Message**********");
            }
            catch (Exception ex)
            {
                Logger.logDebug(_component, _operation, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);

                if (ex.InnerException != null)
                    Logger.logDebug(_component, _operation, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);

                base.setExceptionError(ref header);
            }
            finally
            {
                // Runs on every return path, including the early returns after failed validation,
                // so the tranLog row set up above is always updated.
                tranLogger.updateTranLog(ref tranLog);
                util = null;
            }
        }
        #endregion
    }
}
