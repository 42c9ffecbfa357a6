/*
 * Implements channel-facing operations: a Waqala rate lookup through the generic message pipeline,
 * plus TPIN generation, verification, change and status checks, local beneficiary listing and
 * customer limit lookups against separate remote service clients. Most operations follow one
 * sequence: assign a new transaction log to the shared tranLog field, process the channel header,
 * add the log entry, resolve the CIF through validateAccountNumberHelper, call a remote client,
 * map the remote header's error onto the channel header, and update the log in a finally block.
 * The field managers _moManager and _dtoManager and the tranLog field belong to the instance, so
 * each call overwrites what the previous call left. Failures are reported through header.error;
 * only GenerateTPIN and ChangeTPIN also throw a FaultException.
 */
using System;
using System.Configuration;
using FENVIVIA.Core;
using FENVIVIA.EAI.Utilities;
using FENVIVIA.EAI.Entity;
using System.Xml.Serialization;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.BPE;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {

        /// <summary>
        /// Runs the request through the generic parse, send and prepare pipeline rather than a
        /// typed client. It does not create a new tranLog. It writes into whatever instance the
        /// field already holds. Errors are never thrown to the caller. They are set on the header,
        /// and the response stays the empty DTO created up front.
        /// </summary>
        public void GetWaqalaRates(ref ChannelHeader header, 
                                    Messaging.DTO.Waqala.WaqalaRateRequestDTO WaqalaRateRequest, 
                                    out Messaging.DTO.Waqala.WaqalaRateResponseDTO WaqalaRateResponse)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "GetWaqalaRates";

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            TransactionLogger tranLogger = new TransactionLogger();

            // The out parameter is assigned before the try, so the caller always gets a non-null
            // DTO, even when parsing or sending fails.
            WaqalaRateResponse = new Messaging.DTO.Waqala.WaqalaRateResponseDTO();
            string strServiceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_WAQALA_RATES"];
            #endregion
            Logger.logDebug(strClassCode, strMethodName, "Processing Message", Logger.LOGLEVEL.SOLUTION_DEBUG);
            try
            {
                // This dereferences the shared tranLog field, so a log instance must already be in
                // place when this method is entered.
                tranLog.SERVICE_CODE = strServiceCode;
                // The request is parsed under this service code and the "CC" argument before the
                // field manager's elements are logged and read below.
                parseChannelProxyRequest(strServiceCode, "CC");


                tranLogger.addtoTranLog(ref tranLog, _moManager._internalMessageElements);

                #region Invoke Service
                try
                {
                    // The currency field is translated into the code written to IntCurrencyCode:
                    // KWD becomes "01", GBP becomes "02", USD becomes "03" and EUR becomes "30".
                    // Any other value passes through unchanged, so "JPY" is written as "JPY". If
                    // the field comes back null, the first Equals throws and the inner catch
                    // handles it.
                    string intCurrency = _moManager.getFieldValue("IntCurrency");

                    if (intCurrency.Equals("KWD"))
                        intCurrency = "01";

                    if (intCurrency.Equals("GBP"))
                        intCurrency = "02";

                    if (intCurrency.Equals("USD"))
                        intCurrency = "03";

                    if (intCurrency.Equals("EUR"))
                        intCurrency = "30";

                    _moManager.setFieldValue("IntCurrencyCode", intCurrency);

                    string strResponseMessage = "";

                    // The response DTO is not read from the response string. The next call builds
                    // it from the same service code and "CC" argument, and the result is cast to
                    // the rate response type.
                    SendToFNS(ref header, out strResponseMessage, strServiceCode);

                    WaqalaRateResponse = (Messaging.DTO.Waqala.WaqalaRateResponseDTO)prepareChannelProxyResponse(typeof(Messaging.DTO.Waqala.WaqalaRateResponseDTO), strServiceCode, "CC");


                }
                catch (Exception ex)
                {
                    // Catches failures from the currency mapping, the send and the response
                    // building. It logs the message and any inner message, then marks the header
                    // with the generic exception error. Nothing is rethrown, so the finally block
                    // still runs.
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                    if (ex.InnerException != null)
                        Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);


                    setExceptionError(ref header);
                }
                #endregion

            }
            catch (Exception ex)
            {
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);


                setExceptionError(ref header);
            }
            finally
            {
                // Runs on every path and updates the log from the DTO manager's elements before
                // freeResources is called. This is the only method here that frees resources in
                // its finally block.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                freeResources();
                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            }
        }

        /// <summary>
        /// Resolves the CIF from the customer ID and checks eligibility from the corporate and
        /// remedial flags. It then asks the TPIN service to generate the PIN and, on success, adds
        /// or updates the local customer PIN record. It returns true only when the remote call
        /// returned true and the header still holds ProcessedOKError after the local write.
        /// Validation and eligibility failures return false without throwing. Unexpected exceptions
        /// are rethrown as a FaultException.
        /// </summary>
        public bool GenerateTPIN(ref ChannelHeader header, WELBELOR.Messaging.DTO.TPIN.GenerateTPINRequestDTO genTPINRequestDTO)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "GenerateTPIN";
            bool bSuccess = false;

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            // A fresh log is assigned to the shared field, so anything that writes tranLog during
            // this call writes into this record.
            tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();

            TransactionLogger tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string strTranID = "";
            #endregion
            NCRTPINManagement.TPINManagementServiceClient tpinClient = null;
            try
            {
                strTranID = generateMessageID();
                processHeader(ref header);
                tranLog.CUSTOMER_ID = genTPINRequestDTO.CustomerID;
                tranLog.SERVICE_CODE = ConfigurationManager.AppSettings["SERVICECODE_GENERATE_TPIN"];

                // Only a masked form of the card number is put in the log, and only when one is
                // supplied.
                if (genTPINRequestDTO.CardNumber != null)
                {
                    tranLog.DEBIT_CARD_NUMBER = getMaskedCardNumber(genTPINRequestDTO.CardNumber);
                }

                Logger.logDebug(strClassCode, strMethodName, "Adding to TranLog", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                tranLogger.addtoTranLog(ref tranLog);


                #region Validate Account Number to get CustomerID

                Logger.logDebug(strClassCode, strMethodName, "Identity Number:" + genTPINRequestDTO.CustomerID, Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                Logger.logDebug(strClassCode, strMethodName, "Will fetch CIF for identity number", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                string cif = "";
                string corporateFlag = "";
                string remedialFlag = "";

                // The validation helper reads its input from the IntAccountNumber field rather
                // than from an argument, so this field must be set first. The customer ID is
                // supplied as the account number, and the CIF and flags come back through the ref
                // parameters.
                _moManager.setFieldValue("IntAccountNumber", genTPINRequestDTO.CustomerID);
                if (!validateAccountNumberHelper(ref header, ref cif, ref corporateFlag, ref remedialFlag))
                {
                    Logger.logDebug(strClassCode, strMethodName, "Error fetching Identity Number, returning error", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                    return false;
                }

                Logger.logDebug(strClassCode, strMethodName, "Fetched CIF:" + cif, Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                #endregion

               
                // When the corporate or remedial flags rule out generation, the method returns
                // false at once and leaves the header as the check set it. No remote call is made.
                if (!checkIfTPINGenAllowed(ref header, corporateFlag, remedialFlag))
                {
                    Logger.logDebug(strClassCode, strMethodName, "Returning error", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                    return false;
                }

                #region Invoke TPIN Management Service
                // The endpoint binding name comes from app settings. A missing key yields null, so
                // ToString throws, and the catch below aborts nothing and rethrows as a fault.
                tpinClient = new NCRTPINManagement.TPINManagementServiceClient(ConfigurationManager.AppSettings["TPINMANAGEMENTSERVICE_BINDING"].ToString());
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                prepareFENVIVIABankEndHeader(ref fenviviaHeader, header);
                // The CIF goes in both the first and the last customer argument, with the
                // encrypted PIN between them. The remote header comes back by ref with the
                // service's error code.
                bSuccess = tpinClient.GenerateEncryptedTPIN(ref fenviviaHeader, cif, genTPINRequestDTO.EncryptedPIN, cif);

                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);
                // The channel is closed before the error is mapped, so it is released whether or
                // not the service reported an error.
                tpinClient.Close();

                // From here on, header.error.ErrorCode alone decides whether the local PIN record
                // is written.
                mapFENVIVIAError(ref header, fenviviaHeader);

                if (header.error.ErrorCode.Equals(ProcessedOKError))
                {
                    // The local record is keyed by IDENTITY_NUMBER set to the CIF. The existing
                    // state is read and logged before any change, so the log captures the old and
                    // new status around the write.
                    CustomerPINInfo custTPINInfo = new CustomerPINInfo();
                    custTPINInfo.IDENTITY_NUMBER = cif;
                    CustomerPINInfo[] oldvalue = custTPINInfo.GetRecords();

                    logCustomerOldStatus(oldvalue);

                    custTPINInfo.LAST_PIN_GENERATION_DATE = "GETDATE()";
                    custTPINInfo.LAST_STATUS_UPDATE_DATE = "GETDATE()";
                    custTPINInfo.CUSTOMER_STATUS_CODE = ((int)CUST_STATUS.PRR_GENERATED).ToString();
                    custTPINInfo.PIN_TYPE_CODE = ((int)PIN_TYPE.TPIN).ToString();
                    custTPINInfo.AUTHORIZED_BY = header.ChannelID;
                    // A null result from GetRecords means no local record exists, and a new one is
                    // added. Otherwise the existing record is updated.
                    if (oldvalue != null)
                    {
                        // On update, UTILIZED_IVR_RETRIES is copied from the first existing
                        // record's MAX_IVR_RETRIES.
                        custTPINInfo.UTILIZED_IVR_RETRIES = oldvalue[0].MAX_IVR_RETRIES;
                        if (custTPINInfo.Update())
                        {
                            //Resetting the Authentication Retries if its ATM Channel
                            if (header.ChannelID == ATMNetworkID)
                            {
                                // Any failure in the OTP status update is swallowed, so the ATM
                                // reset can never change the result of a successful update.
                                try
                                {
                                updateOTPStatusHelper(ref header, cif, ConfigurationManager.AppSettings["OTP_TPIN"].ToString(), "4");
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // The outcome of the local write replaces the remote result on the
                            // header. If Update or Add fails, the header gets the exception error
                            // and the method returns false, even though the service generated the
                            // PIN.
                            mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                        }
                        else
                            mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                    }
                    else
                    {
                        custTPINInfo.CUST_TYPE_CODE = ((int)CUST_TYPE.TPIN).ToString();
                        if (custTPINInfo.Add())
                        {
                            mapFENVIVIAError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
                        }
                        else

                            mapFENVIVIAError(ref header, ExceptionError, ExceptionErrorDesc);
                    }

                    // The new status is logged after either branch, including when the local write
                    // failed.
                    logCustomerNewStatus(cif);
                }
                #endregion
                
                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);
                return bSuccess && header.error.ErrorCode.Equals(ProcessedOKError);
            }

            catch (Exception ex)
            {
                // The client is aborted rather than closed because a faulted WCF channel throws on
                // Close. The finally block updates the log before the FaultException, which
                // carries only the original message, leaves the method.
                if (tpinClient != null) tpinClient.Abort();
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);

                setExceptionError(ref header);
                throw new System.ServiceModel.FaultException(ex.Message);

            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Validates the customer ID to obtain the CIF, then delegates the check of the encrypted
        /// TPIN to verifyTPINHelper, whose boolean is returned. Unlike generation, this method has
        /// no eligibility check and no client of its own. Exceptions are swallowed, and the method
        /// returns false with the exception error on the header.
        /// </summary>
        public bool VerifyTPIN(ref ChannelHeader header, WELBELOR.Messaging.DTO.TPIN.TPINAuthenticationRequest TPINAuthReqDTO)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "VerifyTPIN";
            bool bSuccess = false;
            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();

            TransactionLogger tranLogger = new TransactionLogger();
            Utility utility = new Utility();
            
            string strTranID = "";

            #endregion
            try
            {
                strTranID = generateMessageID();
                processHeader(ref header);
                tranLog.CUSTOMER_ID = TPINAuthReqDTO.CustomerID;
                tranLog.SERVICE_CODE = ConfigurationManager.AppSettings["SERVICECODE_VERIFY_TPIN"];
                
                Logger.logDebug(strClassCode, strMethodName, "Adding to TranLog", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                tranLogger.addtoTranLog(ref tranLog);

                
                #region Validate Account Number to get CustomerID (Identity Number)

                Logger.logDebug(strClassCode, strMethodName, "CIF Number: " + TPINAuthReqDTO.CustomerID, Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                Logger.logDebug(strClassCode, strMethodName, "Will Validate CIF/AccountNumber", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                                
                string cif = "";
                string corporateFlag = "";
                string remedialFlag = "";

                // This has the same precondition as in generation: the validation helper reads the
                // account number from this field.
                _moManager.setFieldValue("IntAccountNumber", TPINAuthReqDTO.CustomerID);
                if (!validateAccountNumberHelper(ref header, ref cif, ref corporateFlag, ref remedialFlag))
                {
                    Logger.logDebug(strClassCode, strMethodName, "Error Validating Account Number, returning error", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                    return false;
                }

                Logger.logDebug(strClassCode, strMethodName, "Fetched CIF:" + cif, Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                #endregion

                bSuccess = verifyTPINHelper(ref header, cif, TPINAuthReqDTO.EncryptedTPIN);

                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);
                return bSuccess;

            }
            catch (Exception ex)
            {
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);


                setExceptionError(ref header);
                // bSuccess is assigned only from the helper's return value, so it is still false
                // unless that call had already completed.
                return bSuccess;
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Changes the TPIN without CIF validation: the request's customer ID goes straight to the
        /// service. The remote header is built by hand instead of through the preparation helper.
        /// The return value is the service's boolean as is. Exceptions abort the client and are
        /// rethrown as a FaultException after the log update.
        /// </summary>
        public bool ChangeTPIN(ref ChannelHeader header, WELBELOR.Messaging.DTO.TPIN.ChangeTPINRequestDTO changeTPINRequestDTO)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "ChangeTPIN";
            bool bSuccess = false;

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();

            TransactionLogger tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string strTranID = "";
            #endregion
            NCRTPINManagement.TPINManagementServiceClient tpinClient = null;
            try
            {
                strTranID = generateMessageID();
                processHeader(ref header);
                tranLog.CUSTOMER_ID = changeTPINRequestDTO.CustomerID;
                tranLog.SERVICE_CODE = ConfigurationManager.AppSettings["SERVICECODE_CHANGE_TPIN"];
                
                Logger.logDebug(strClassCode, strMethodName, "Adding to TranLog", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                tranLogger.addtoTranLog(ref tranLog);

                Logger.logDebug(strClassCode, strMethodName, "Customer ID: " + changeTPINRequestDTO.CustomerID, Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                #region Invoke TPIN Management Service
                tpinClient = new NCRTPINManagement.TPINManagementServiceClient(ConfigurationManager.AppSettings["TPINMANAGEMENTSERVICE_BINDING"].ToString());
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                // Only ChannelID and TimeStamp are copied from the channel header. ReferenceID is
                // the message ID generated at the start of this call, and the other header fields
                // keep their defaults.
                fenviviaHeader.ChannelID = header.ChannelID;
                fenviviaHeader.ReferenceID = strTranID;
                fenviviaHeader.TimeStamp = header.TimeStamp;
                bSuccess = tpinClient.ChangeEncryptedTPIN(ref fenviviaHeader, changeTPINRequestDTO.CustomerID, changeTPINRequestDTO.NewEncryptedTPIN);
                Logger.logDebug(strClassCode, strMethodName, "bChanged: " + bSuccess.ToString(), Logger.LOGLEVEL.SOLUTION_DEBUG);
                // This mapper takes the remote header first and the channel header by ref second,
                // the reverse of the order used elsewhere. Mapping happens before Close here, so
                // if Close throws, the already-mapped header is overwritten by the exception
                // error.
                mapTPINError(fenviviaHeader, ref header);
                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);
                tpinClient.Close();
                #endregion

                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);
                return bSuccess;
            }

            catch (Exception ex)
            {
                if (tpinClient != null) tpinClient.Abort();
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                
                setExceptionError(ref header);
                throw new System.ServiceModel.FaultException(ex.Message);

            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);
                utility = null;
            }
        }

        /// <summary>
        /// Fills an out status DTO. It preprocesses the request, resolves the CIF from the
        /// request's account number and queries the TPIN service for the status. It never throws.
        /// Errors leave the DTO partly filled and the exception or service error on the header.
        /// </summary>
        public void GetTPINStatus(ref ChannelHeader header , WELBELOR.Messaging.DTO.TPIN.GetTPINStatusRequestDTO checkTPINStatusReqDTO, out WELBELOR.Messaging.DTO.TPIN.GetTPINStatusResponseDTO TPINStatusResponse)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "GetTPINStatus";

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();

            TransactionLogger tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string strTranID = "";
            string strTranDate = "";
            string strTranTime = "";

            TPINStatusResponse = new Messaging.DTO.TPIN.GetTPINStatusResponseDTO();

            #endregion

            NCRTPINManagement.TPINManagementServiceClient tpinClient = null;
            try
            {
                strTranID = generateMessageID();
                processHeader(ref header);

                // Preprocessing takes the request by ref with the status service code and runs
                // before the log entry is added.
                processCheckTPINStatusReqDTO(ref header, ref checkTPINStatusReqDTO, ConfigurationManager.AppSettings["SERVICECODE_CHECK_TPIN_STATUS"]);
               
                Logger.logDebug(strClassCode, strMethodName, "Adding to TranLog", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                tranLogger.addtoTranLog(ref tranLog);

                Logger.logDebug(strClassCode, strMethodName, "Identity Number [" + strTranDate + "]", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);

                #region Validate CIF

                string cif = "";
                string corporateFlag = "";
                string remedialFlag = "";

                // Here the request's AccountNumber, not a customer ID, feeds the validation
                // helper.
                _moManager.setFieldValue("IntAccountNumber", checkTPINStatusReqDTO.AccountNumber);
                if (!validateAccountNumberHelper(ref header, ref cif, ref corporateFlag, ref remedialFlag))
                {
                    Logger.logDebug(strClassCode, strMethodName, "CIF not found. returning error", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                    // On validation failure, the response is returned with no CustomerID and no
                    // status.
                    return;
                }

                // CustomerID is filled before the remote call, so a later service failure still
                // returns the resolved CIF.
                TPINStatusResponse.CustomerID = cif;
                #endregion

                #region Invoke CheckTPINStatus Service
                tpinClient = new NCRTPINManagement.TPINManagementServiceClient(ConfigurationManager.AppSettings["TPINMANAGEMENTSERVICE_BINDING"].ToString());
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                prepareFENVIVIABankEndHeader(ref fenviviaHeader, header);

                string strTPINStatusCode = "";
                string strPINType = "";
                // The PIN type and status code come back through out parameters, and the remote
                // error is mapped onto the header straight after.
                tpinClient.CheckTPINStatus(ref fenviviaHeader, out strPINType, out strTPINStatusCode, cif);
                mapFENVIVIAError(ref header, fenviviaHeader);

                // A null status code leaves both status fields at their defaults. Otherwise
                // mapTPINStatus derives the display status from the code.
                if (strTPINStatusCode != null)
                {
                    TPINStatusResponse.TPINStatusCode = strTPINStatusCode;
                    TPINStatusResponse.TPINStatus = mapTPINStatus(strTPINStatusCode);
                }

                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);
                tpinClient.Close();
                #endregion

                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);
            }

            catch (Exception ex)
            {
                if (tpinClient != null) tpinClient.Abort();
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);                
                utility = null;
            }
        }

        /// <summary>
        /// Lists the customer's beneficiaries through the beneficiary management client. It
        /// preprocesses the request, builds a query template and maps the remote error. Exceptions
        /// abort the client and set the exception error on the header, and the out DTO stays as
        /// created.
        /// </summary>
        public void GetAccountBeneficiaries(ref ChannelHeader header, FENVIVIA.EAI.WELBELOR.Messaging.DTO.Beneficiary.GetAccountBenficiaryRequestDTO GetAcctBenfRequest, out FENVIVIA.EAI.WELBELOR.Messaging.DTO.Beneficiary.GetAccountBenficiaryResponseDTO GetAcctBenfResponse)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "GetAccountBeneficiaries";

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();

            TransactionLogger tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string strTranID = "";
            string strTranDate = "";
            string strTranTime = "";

            GetAcctBenfResponse = new Messaging.DTO.Beneficiary.GetAccountBenficiaryResponseDTO();

            #endregion

            FENVIVIABeneficiaryManagementService.BeneficiaryManagementServiceClient benfClient = null;
            try
            {
                strTranID = generateMessageID();
                processHeader(ref header);

                processGetAccountBeneficiaryRequestDTO(ref header, ref GetAcctBenfRequest, ConfigurationManager.AppSettings["SERVICECODE_GET_ACCOUNT_BENEFICIARIES"]);

                Logger.logDebug(strClassCode, strMethodName, "Adding to TranLog", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                tranLogger.addtoTranLog(ref tranLog);
               

                #region Invoke GetAccountBeneficiaries Service
                benfClient = new FENVIVIABeneficiaryManagementService.BeneficiaryManagementServiceClient(ConfigurationManager.AppSettings["BENFMANAGEMENTSERVICE_BINDING"].ToString());
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                prepareFENVIVIABankEndHeader(ref fenviviaHeader, header);

                // The template filters on relationship number equal to the customer ID, on the
                // LOCAL type and on the ACTIVE status. The enum names are sent as strings, so only
                // local, active beneficiaries are requested.
                FENVIVIA.EAI.Entity.CustomerAccountBeneficiary custAcctBeneficiary = new FENVIVIA.EAI.Entity.CustomerAccountBeneficiary();
                custAcctBeneficiary.RELATIONSHIP_NUM = GetAcctBenfRequest.CustomerID;
                custAcctBeneficiary.BENF_TYPE = FENVIVIA.EAI.Entity.CustAcctBenfType.LOCAL.ToString();
                custAcctBeneficiary.BENF_STATUS = FENVIVIA.EAI.Entity.CustAcctBenfStatus.ACTIVE.ToString();
                FENVIVIA.EAI.Entity.CustomerAccountBeneficiary[] benfList = benfClient.GetCustomerAccountBeneficiary(ref fenviviaHeader, custAcctBeneficiary, "");

                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);
                benfClient.Close();

                mapFENVIVIAError(ref header, fenviviaHeader);

                // The list is assigned whatever error was mapped, so callers must check
                // header.error before trusting it. It may be null or empty.
                GetAcctBenfResponse.Beneficiaries = benfList;

                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);
                benfClient.Close();
                #endregion

                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);
            }

            catch (Exception ex)
            {
                if (benfClient != null) benfClient.Abort();
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);                
                utility = null;
            }
        }

        /// <summary>
        /// Fetches calculated limits for a customer through the limit management client and copies
        /// the returned array into the out DTO. Errors are reported only on the header, as in the
        /// beneficiary lookup.
        /// </summary>
        public void GetCustomerLimits(ref ChannelHeader header, FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer.GetCustomerLimitsRequestDTO GetCustLimitRequest, out FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer.GetCustomerLimitsResponseDTO GetCustLimitResponse)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "GetCustomerLimits";

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();

            TransactionLogger tranLogger = new TransactionLogger();
            Utility utility = new Utility();

            string strTranID = "";

            GetCustLimitResponse = new Messaging.DTO.Customer.GetCustomerLimitsResponseDTO();

            #endregion

            FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.LimitManagementServiceClient client = null;
            try
            {
                strTranID = generateMessageID();
                processHeader(ref header);

               
                processGetCustomerLimitRequestDTO(ref header, ref GetCustLimitRequest, ConfigurationManager.AppSettings["SERVICECODE_GET_CUSTOMER_LIMITS"]);

                Logger.logDebug(strClassCode, strMethodName, "Adding to TranLog", Logger.LOGLEVEL.SOLUTION_INFORMATIONAL);
                tranLogger.addtoTranLog(ref tranLog);


                #region Invoke GetCalculatedCustomerLimit Service
                // The parameterless constructor takes its endpoint from the default client
                // configuration, not from a named binding in app settings as the other clients do.
                client = new FENVIVIALimitManagementService.LimitManagementServiceClient();
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                prepareFENVIVIABankEndHeader(ref fenviviaHeader, header);

                FENVIVIA.EAI.Entity.Limit.CustomerLimit lim = new FENVIVIA.EAI.Entity.Limit.CustomerLimit();
                // The single request customer ID fills the limit's relationship number and the
                // customer's ID and relationship number alike.
                lim.RELATIONSHIP_NUM = GetCustLimitRequest.CustomerID;

                FENVIVIA.EAI.Entity.Customer cust = new FENVIVIA.EAI.Entity.Customer();
                cust.CustomerId = GetCustLimitRequest.CustomerID;
                cust.RelationshipNum = GetCustLimitRequest.CustomerID;
                // The market segment from the request is sent as the customer type code.
                cust.CustomerTypeCode = GetCustLimitRequest.CustomerMarketSegment;

                FENVIVIA.EAI.Entity.Limit.CustomerLimit[] CustLimit = null;

                // The limits come back through the out parameter. CustLimit starts as null, so the
                // response carries null if the service assigns nothing.
                client.GetCalculatedCustomerLimit(ref fenviviaHeader, out CustLimit, cust, lim);

                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);
                client.Close();

                mapFENVIVIAError(ref header, fenviviaHeader);

                // The response gets the array even when the mapped header reports an error.
                GetCustLimitResponse.CustomerLimits = CustLimit;

                Logger.logDebug(strClassCode, strMethodName, "Closing Connection", Logger.LOGLEVEL.SOLUTION_DEBUG);

                client.Close();
                #endregion

                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);
            }

            catch (Exception ex)
            {
                if (client != null) client.Abort();
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                
                setExceptionError(ref header);
            }
            finally
            {
                tranLogger.updateTranLog(ref tranLog);                
                utility = null;
            }
        }




        /// <summary>
        /// Sends the message already held in the field managers to a service via SendToOIS. It
        /// succeeds only when the header comes back with ProcessedOKError, in which case
        /// IntCIFNumber is copied into customerID. On any other outcome it returns false and leaves
        /// customerID unchanged. Exceptions are logged and turned into the exception error on the
        /// header rather than rethrown.
        /// </summary>
        private bool getCIFFromAccountNumberHelper(ref ChannelHeader header, ref string customerID)
        {
            #region Initialization
            string strClassCode = base.GetType().FullName.ToString();
            string strMethodName = "getCIFFromAccountNumberHelper";

            Logger.logDebug(strClassCode, strMethodName,
                  "**********Entered Method**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            TransactionLogger tranLogger = new TransactionLogger();
            string strServiceCode = ConfigurationManager.AppSettings["SERVICECODE_GET_CIF_FROM_ACCOUNT_NUMBER"];
            #endregion
            Logger.logDebug(strClassCode, strMethodName, "Processing Message", Logger.LOGLEVEL.SOLUTION_DEBUG);
            try
            {
                // Writes into the shared tranLog, which must already exist. A caller that had set
                // its own service code finds it replaced by this one.
                tranLog.SERVICE_CODE = strServiceCode;
                
                #region Invoke Service
                try
                {

                    string strResponseMessage = "";

                    base.SendToOIS(ref header, out strResponseMessage, strServiceCode);

                    // Success is judged only by the header error code after the send. The early
                    // returns inside the try still run the finally block.
                    if (header.error.ErrorCode.Equals(ProcessedOKError))
                    {
                        customerID = _moManager.getFieldValue("IntCIFNumber");
                        return true;
                    }
                    else
                        return false;

                }
                catch (Exception ex)
                {
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                    if (ex.InnerException != null)
                        Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);


                    setExceptionError(ref header);
                    return false;
                }
                #endregion

            }
            catch (Exception ex)
            {
                Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(strClassCode, strMethodName, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.SOLUTION_ERROR);


                setExceptionError(ref header);
                return false;
            }
            finally
            {
                // Runs on every return path and updates the shared log from the DTO manager's
                // elements.
                tranLogger.updateTranLog(ref tranLog, _dtoManager._internalMessageElements);
                tranLogger = null;
                Logger.logDebug(strClassCode, strMethodName, "**********Existing Message**********", Logger.LOGLEVEL.SOLUTION_DEBUG);

            }
        }

        
       

    }



}
