/*
 * Records the channel side of incoming service requests into a transaction log and builds the
 * outgoing OTP service requests. processHeader creates the shared tranLog entity when it is null,
 * stamps a fresh message ID and copies the channel, reference, session, IP, user and customer
 * values from the ChannelHeader. The request-specific process helpers write to tranLog without
 * checking it for null, so tranLog has to exist before they run. Each helper copies request fields
 * into log columns and sets SERVICE_CODE to the transaction code, and the OTP helpers also fill
 * module keys, expiry and digit counts from app settings. A missing mandatory field throws a plain
 * Exception, which propagates to the caller, and the logCustomer status pairs store a customer's
 * PIN profile before and after a change in separate reserved columns.
 */
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN;
using System;
using System.Configuration;
using System.Xml;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    public partial class ChannelProxyService : AUBBPELibrary, IChannelProxyService
    {
        /// <summary>
        /// Sends a status change for one customer's OTP module to the OTP management service, using
        /// a client built from the OTPMANAGEMENTSERVICE_BINDING app setting. Every failure is
        /// logged at error level and swallowed, including a missing setting, construction of the
        /// client and the call itself. Callers therefore get no signal that the update did not
        /// happen, and the method returns normally either way.
        /// </summary>
        protected void updateOTPStatusHelper(ref ChannelHeader header, string customerID, string OTPModule, string otpStatus)
        {
            string className = this.GetType().FullName.ToString();
            string methodName = "updateOTPStatusHelper";
            Core.Logger.logDebug(className, methodName, "**********Entered Method**********");
            // Declared outside the try so the catch can reach a client that was created before the
            // failure. It stays null if the failure comes before or during construction, which is
            // why the catch checks for null before calling Abort.
            NCROTPManagementService.PasswordManagerServiceClient otpClient = null;
            try
            {
                Core.Logger.logDebug(className, methodName, "Initializing OTP Service client");
                otpClient = new NCROTPManagementService.PasswordManagerServiceClient(ConfigurationManager.AppSettings["OTPMANAGEMENTSERVICE_BINDING"].ToString());
                FENVIVIA.EAI.Entity.Header _FENVIVIAHeader = new FENVIVIA.EAI.Entity.Header();
                // Converts the channel header into the back-end header type that the OTP service
                // expects. The header parameter is only read here, so the caller's ChannelHeader
                // is not changed by this step.
                prepareFENVIVIABankEndHeader(ref _FENVIVIAHeader, header);
                NCROTPManagementService.UpdateOTPStatusRequestDTO _updateOTPStatusRequestDTO = new NCROTPManagementService.UpdateOTPStatusRequestDTO();
                _updateOTPStatusRequestDTO.IdentityNumber = customerID;
                _updateOTPStatusRequestDTO.ModuleKey = OTPModule;
                _updateOTPStatusRequestDTO.OTPStatusCode = otpStatus;
                Core.Logger.logDebug(className, methodName, "Calling Service [OTPManagementService] [UpdateOTPStatus]");
                // The back-end header is passed by ref, so any value the client writes back
                // replaces the local copy. Nothing reads it afterwards, and the call has no return
                // value to check.
                otpClient.UpdateOTPStatus(ref _FENVIVIAHeader, _updateOTPStatusRequestDTO);
                Core.Logger.logDebug(className, methodName, "Service called, closing connection");
                // Close() only runs when the call succeeds. If UpdateOTPStatus throws, control
                // jumps to the catch, which aborts the client.
                otpClient.Close();
                Core.Logger.logDebug(className, methodName, "Connection Closed");
            }
            catch (Exception ex)
            {
                // Abort is used instead of Close because the client may be in a failed state after
                // the exception. Abort releases it without attempting a graceful close.
                if (otpClient != null) otpClient.Abort();
                Core.Logger.logDebug(className, methodName, "Exception: " + ex.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                // Service failures often wrap the real cause, so the inner exception's message is
                // logged as well. Only one level of nesting is logged.
                if (ex.InnerException != null)
                {
                    Core.Logger.logDebug(className, methodName, "Exception: " + ex.InnerException.Message.ToString(), Core.Logger.LOGLEVEL.ERROR);
                }
            }
            finally
            {
                Core.Logger.logDebug(className, methodName, "**********Existing Message**********");
            }
        }

        /// <summary>
        /// Liveness check that returns the fixed string OK. It does not touch tranLog,
        /// configuration or any back end, so it shows only that the service answers.
        /// </summary>
        public string keepAlive()
        {
            return "OK";
        }

        /// <summary>
        /// Fills the transaction log from a customer status request and picks the identity key for
        /// the lookup. Customer ID is checked first and account number second. When both are
        /// non-empty the account number wins, and identityType ends as ACCOUNT_NUMBER. A null or empty
        /// value on both throws "Identity Key is missing".
        /// </summary>
        private void processCheckCustomerStatusReqDTO(ref ChannelHeader header, ref CheckCustomerStatusRequsetDTO _checkCustStatusRequestDTO, string transactionCode, ref string identityNumber, ref string identityType)
        {
            string methodName = "processCheckCustomerStatusReqDTO";
            string className = this.GetType().FullName.ToString();

            // Both branches below can set the key. Because the account-number branch runs second,
            // it overwrites identityType and identityNumber. Example: CustomerID "C1" with
            // AccountNumber "A9" ends as ACCOUNT_NUMBER and "A9", while CustomerID "C1" with
            // AccountNumber "" stays CIF and "C1".
            bool keyFound = false;
            if (_checkCustStatusRequestDTO.CustomerID != null)
            {
                // An empty string is still copied into the log column, but it does not count as a
                // key.
                tranLog.CUSTOMER_ID = _checkCustStatusRequestDTO.CustomerID;
                Core.Logger.logDebug(className, methodName, "Customer ID: " + _checkCustStatusRequestDTO.CustomerID);
                if (_checkCustStatusRequestDTO.CustomerID != "")
                {
                    
                        keyFound = true;
                        identityType = CustomerIdentityType.CIF.ToString();
                        identityNumber = _checkCustStatusRequestDTO.CustomerID;
                    
                }
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Customer ID is Missing");
            }
            if (_checkCustStatusRequestDTO.AccountNumber != null)
            {
                tranLog.ACCOUNT_NUMBER = _checkCustStatusRequestDTO.AccountNumber;
                Core.Logger.logDebug(className, methodName, "Account Number: " + _checkCustStatusRequestDTO.AccountNumber);
                if (_checkCustStatusRequestDTO.AccountNumber != "")
                {
                    
                        keyFound = true;
                        identityType = CustomerIdentityType.ACCOUNT_NUMBER.ToString();
                        identityNumber = _checkCustStatusRequestDTO.AccountNumber;
                    
                }
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Account Number is Missing");
            }
            // SERVICE_CODE is written before the key check, so a request rejected for a missing
            // key still leaves its transaction code in the log.
            tranLog.SERVICE_CODE = transactionCode;
            if (!keyFound)
            {
                Core.Logger.logDebug(className, methodName, "Identity Key is missing. Throwing Exception");
                throw new Exception("Identity Key is missing");
            }
        }

        /// <summary>
        /// Requires a non-null, non-empty debit card number and records only its masked form. A
        /// missing card throws "Debit Card is missing" before SERVICE_CODE is set, so the log entry
        /// for that request has no service code from this helper.
        /// </summary>
        private void processCardForPINGenReqDTO(ref ChannelHeader header, ref CardElegibleForPINGenRequsetDTO _cardForPINGenRequestDTO, string transactionCode)
        {
            string methodName = "processCardForPINGenReqDTO";
            string className = this.GetType().FullName.ToString();

            if (_cardForPINGenRequestDTO.DebitCard != null && _cardForPINGenRequestDTO.DebitCard != "")
            {
                // Masking happens before both the log column and the debug line are written, so
                // this method never writes the full card number to either.
                string maskedCardNumber = getMaskedCardNumber(_cardForPINGenRequestDTO.DebitCard);
                tranLog.DEBIT_CARD_NUMBER = maskedCardNumber;
                Core.Logger.logDebug(className, methodName, "Card Number: " + maskedCardNumber);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Debit Card is Missing");
                throw new Exception("Debit Card is missing");
            }
            tranLog.SERVICE_CODE = transactionCode;

        }

        /// <summary>
        /// Fills the OTP status query. A null customer ID is logged but not rejected; the outgoing
        /// IdentityNumber is then null and the request still proceeds.
        /// </summary>
        private void processGetOTPStatusReqDTO(ref ChannelHeader header, ref GetOTPRequsetDTO _getOTPRequest, ref NCROTPManagementService.GetOTPStatusRequestDTO _getOTPStatusRequestDTO, string transactionCode)
        {
            string methodName = "processGetOTPStatusReqDTO";
            string className = this.GetType().FullName.ToString();

            if (_getOTPRequest.CustomerID != null)
            {
                tranLog.CUSTOMER_ID = _getOTPRequest.CustomerID;
                Core.Logger.logDebug(className, methodName, "Identity Number: " + _getOTPRequest.CustomerID);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Identity Number is Missing");
            }

            // With no module key, the default OTP_TPIN setting is used. Otherwise the channel's
            // key is prefixed with OTP_ and looked up as a setting name, so ModuleKey "LOGIN"
            // reads the setting OTP_LOGIN.
            if (_getOTPRequest.ModuleKey == null)
            {
                _getOTPStatusRequestDTO.ModuleKey = ConfigurationManager.AppSettings["OTP_TPIN"].ToString();

            }
            else
            {
                string otpModuleKey = "OTP_" + _getOTPRequest.ModuleKey;
                string otpModuleKeyExpiryKey = otpModuleKey + "_EXPIRY";
                string otpModuleKeyAuthCodeKey = otpModuleKey + "_AUTH_CODE_DIGITS";
                // The AppSettings indexer returns null for an absent name, so an unknown module
                // key sends a null ModuleKey instead of throwing here. The default branch above
                // calls ToString and throws if OTP_TPIN is absent. Only the module key is read in
                // this method; the expiry and digits names built above are not looked up.
                _getOTPStatusRequestDTO.ModuleKey = ConfigurationManager.AppSettings[otpModuleKey];
            }

            _getOTPStatusRequestDTO.IdentityNumber = _getOTPRequest.CustomerID;


            tranLog.SERVICE_CODE = transactionCode;


        }

        /// <summary>
        /// Builds the OTP generation request from the customer ID, three module settings and a
        /// challenge phrase. The language code goes only into the log column RESERVED50_8, not into
        /// the outgoing request.
        /// </summary>
        private void processGenerateOTPReqDTO(ref ChannelHeader header, ref GetOTPRequsetDTO _getOTPRequest, ref NCROTPManagementService.GenerateOTPRequestDTO _generateOTPRequestDTO, string transactionCode)
        {
            string methodName = "processGenerateOTPReqDTO";
            string className = this.GetType().FullName.ToString();

            if (_getOTPRequest.CustomerID != null)
            {
                tranLog.CUSTOMER_ID = _getOTPRequest.CustomerID;
                Core.Logger.logDebug(className, methodName, "Identity Number: " + _getOTPRequest.CustomerID);
                // IdentityNumber is set only inside this branch, so with a null customer ID it
                // keeps whatever value the passed-in DTO already held.
                _generateOTPRequestDTO.IdentityNumber = _getOTPRequest.CustomerID;
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Identity Number is Missing");
            }

            if (_getOTPRequest.LanguageCode != null)
            {
                tranLog.RESERVED50_8 = _getOTPRequest.LanguageCode;
                Core.Logger.logDebug(className, methodName, "Language Code: " + _getOTPRequest.LanguageCode);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Language Code is Missing");
            }

            // Each module uses three settings that share one prefix: OTP_<key>, OTP_<key>_EXPIRY
            // and OTP_<key>_AUTH_CODE_DIGITS. With no key, the OTP_TPIN trio is used. Example:
            // ModuleKey "LOGIN" reads OTP_LOGIN, OTP_LOGIN_EXPIRY and OTP_LOGIN_AUTH_CODE_DIGITS.
            if (_getOTPRequest.ModuleKey == null)
            {
                _generateOTPRequestDTO.ModuleKey = ConfigurationManager.AppSettings["OTP_TPIN"].ToString();
                _generateOTPRequestDTO.ExpiryTimeSeconds = ConfigurationManager.AppSettings["OTP_TPIN_EXPIRY"].ToString();
                // Convert.ToInt32 throws a FormatException if the digits setting is not an
                // integer. A missing expiry or digits setting throws on ToString before any
                // conversion happens.
                _generateOTPRequestDTO.digits = Convert.ToInt32(ConfigurationManager.AppSettings["OTP_TPIN_AUTH_CODE_DIGITS"].ToString());
            }
            else
            {
                string otpModuleKey = "OTP_" + _getOTPRequest.ModuleKey;
                string otpModuleKeyExpiryKey = otpModuleKey + "_EXPIRY";
                string otpModuleKeyAuthCodeKey = otpModuleKey + "_AUTH_CODE_DIGITS";
                // The module key is not passed through ToString, unlike the two settings read
                // after it. A missing OTP_<key> setting therefore gives a null ModuleKey, while a
                // missing expiry or digits setting throws.
                _generateOTPRequestDTO.ModuleKey = ConfigurationManager.AppSettings[otpModuleKey];
                _generateOTPRequestDTO.ExpiryTimeSeconds = ConfigurationManager.AppSettings[otpModuleKeyExpiryKey].ToString();
                _generateOTPRequestDTO.digits = Convert.ToInt32(ConfigurationManager.AppSettings[otpModuleKeyAuthCodeKey].ToString());
            }

            // Must come after IdentityNumber is assigned. When CustomerID was null, concatenating
            // null yields an empty string, so the phrase is the timestamp alone.
            _generateOTPRequestDTO.ChallengePhrase = prepareChallengePhrase(_generateOTPRequestDTO.IdentityNumber);

            tranLog.SERVICE_CODE = transactionCode;


        }

        /// <summary>
        /// Fills the OTP verification request. The password is required and is copied into the
        /// request, but never into tranLog or the debug log. A missing customer ID is only logged.
        /// </summary>
        private void processVerifyOTPReqDTO(ref ChannelHeader header, ref AuthenticateOTPRequsetDTO _authOTPRequest, ref NCROTPManagementService.VerifyOTPRequestDTO _verifyOTPRequest, string transactionCode)
        {
            string methodName = "processVerifyOTPReqDTO";
            string className = this.GetType().FullName.ToString();

            //IDENTITY_NUMBER
            if (_authOTPRequest.CustomerID != null)
            {
                tranLog.CUSTOMER_ID = _authOTPRequest.CustomerID;
                Core.Logger.logDebug(className, methodName, "Identity Number: " + _authOTPRequest.CustomerID);
                _verifyOTPRequest.IdentityNumber = _authOTPRequest.CustomerID;
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Identity Number is Missing");
            }


            //OTP  
            if (_authOTPRequest.Password != null)
            {
                // Only null is rejected; an empty password passes through to the OTP service
                // unchanged.
                _verifyOTPRequest.Password = _authOTPRequest.Password;
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Password is Missing");
                throw new Exception("Password is missing");
            }

            // Uses the same OTP_ prefix rule as generation. Here, though, a missing OTP_<key>
            // setting throws on ToString instead of yielding a null module key.
            if (_authOTPRequest.ModuleKey == null)
                _verifyOTPRequest.ModuleKey = ConfigurationManager.AppSettings["OTP_TPIN"].ToString();
            else
            {
                string otpModuleKey = "OTP_" + _authOTPRequest.ModuleKey;
                _verifyOTPRequest.ModuleKey = ConfigurationManager.AppSettings[otpModuleKey].ToString();
            }


            tranLog.SERVICE_CODE = transactionCode;
        }

        /// <summary>
        /// Records the mobile number and the operator, which goes in RESERVED50_7. Neither field is
        /// required, so a request missing both still gets its service code logged.
        /// </summary>
        private void processMobileInfoDTO(ref ChannelHeader header, ref MobileInfo _mobileInfo, string transactionCode)
        {
            string methodName = "processGenerateOTPReqDTO";
            string className = this.GetType().FullName.ToString();

            if (_mobileInfo.Number != null)
            {
                tranLog.MOBILE_NO = _mobileInfo.Number;
                Core.Logger.logDebug(className, methodName, "Mobile Number: " + _mobileInfo.Number);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Mobile Number is Missing");
            }
            if (_mobileInfo.Operator != null)
            {
                tranLog.RESERVED50_7 = _mobileInfo.Operator;
                Core.Logger.logDebug(className, methodName, "Mobile Number: " + _mobileInfo.Operator);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Mobile Operator is Missing");
            }

            tranLog.SERVICE_CODE = transactionCode;
        }

        /// <summary>
        /// Replaces the identity in a PIN info update with the customer's CIF. It then records the
        /// PIN type, customer type, status and transfer flag in RESERVED50_1 to RESERVED50_3 and
        /// RESERVED200_7.
        /// </summary>
        private void processCustomerPINInfoDTO(ref ChannelHeader header, ref CustomerPINInfo _customerPINInfoDTO, string transactionCode)
        {
            string methodName = "processCustomerPINInfoDTO";
            string className = this.GetType().FullName.ToString();

            //IDENTITY_NUMBER
            if (_customerPINInfoDTO.IDENTITY_NUMBER != null)
            {
                Core.Logger.logDebug(className, methodName, "Identity Number: " + _customerPINInfoDTO.IDENTITY_NUMBER);
                Core.Logger.logDebug(className, methodName, "Will get CIF as this may be the linked account");
                string CIF = "";
                // The supplied identity may be an account number, so it is resolved through
                // getCIFFromAcctFromOIS. A false return throws and stops the request before any of
                // the optional fields are logged.
                bool isCifFOund = getCIFFromAcctFromOIS(ref header, _customerPINInfoDTO.IDENTITY_NUMBER, ref CIF);
                if (!isCifFOund)
                {
                    Core.Logger.logDebug(className, methodName, "Unable to get CIF, throwing exception");
                    throw new Exception("Unable to get CIF");
                }
                Core.Logger.logDebug(className, methodName, "Got CIF [" + CIF + "]");
                // Writes the CIF back into the caller's DTO, so code that uses this DTO afterwards
                // sees the CIF and not the value the channel sent.
                _customerPINInfoDTO.IDENTITY_NUMBER = CIF;

                tranLog.CUSTOMER_ID = _customerPINInfoDTO.IDENTITY_NUMBER;
                Core.Logger.logDebug(className, methodName, "Identity Number: " + _customerPINInfoDTO.IDENTITY_NUMBER);
            }
            else
            {
                // When the null identity is allowed through, CUSTOMER_ID keeps any value already
                // in tranLog, such as the one processHeader copied from the header.
                Core.Logger.logDebug(className, methodName, "Identity Number is Missing");
                //throw exception if service code is other than call transfer flag update
                if (transactionCode != ConfigurationManager.AppSettings["SERVICECODE_UPD_CALL_TRANSFER_FLAG"].ToString())
                    throw new Exception("Identity Number is Missing");
            }
            //PIN_TYPE_CODE
            if (_customerPINInfoDTO.PIN_TYPE_CODE != null)
            {
                // Each optional field is logged only when it is non-null, so an absent one leaves
                // its log column unchanged.
                tranLog.RESERVED50_1 = _customerPINInfoDTO.PIN_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "PIN Type: " + _customerPINInfoDTO.PIN_TYPE_CODE);
            }
            //CUST_TYPE_CODE
            if (_customerPINInfoDTO.CUST_TYPE_CODE != null)
            {
                tranLog.RESERVED50_2 = _customerPINInfoDTO.CUST_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Type: " + _customerPINInfoDTO.CUST_TYPE_CODE);
            }
            //CUSTOMER_STATUS_CODE
            if (_customerPINInfoDTO.CUSTOMER_STATUS_CODE != null)
            {
                tranLog.RESERVED50_3 = _customerPINInfoDTO.CUSTOMER_STATUS_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Status: " + _customerPINInfoDTO.CUSTOMER_STATUS_CODE);
            }
            //TransferFlag
            if (_customerPINInfoDTO.TransferFlag != null)
            {
                tranLog.RESERVED200_7 = _customerPINInfoDTO.TransferFlag;
                Core.Logger.logDebug(className, methodName, "Transfer Flag: " + _customerPINInfoDTO.TransferFlag);
            }

            tranLog.SERVICE_CODE = transactionCode;
        }

        /// <summary>
        /// Captures the customer's stored PIN profile as the before-state in RESERVED200_1 to
        /// RESERVED200_3. logCustomerNewStatus writes the after-state to RESERVED200_4 to
        /// RESERVED200_6, so both can sit in one log row.
        /// </summary>
        private void logCustomerOldStatus(string customerID)
        {
            string methodName = "logCustomerOldStatus";
            string className = this.GetType().FullName.ToString();

            if (customerID != null)
            {
                tranLog.CUSTOMER_ID = customerID;
                Core.Logger.logDebug(className, methodName, "Identity Number: " + customerID);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Identity Number is Missing");
                throw new Exception("Identity Number is Missing");
            }

            // A CustomerPINInfo with only IDENTITY_NUMBER set acts as the query for GetRecords.
            // The code treats a null result as "no record".
            CustomerPINInfo _customerPINInfoDTO = new CustomerPINInfo();
            _customerPINInfoDTO.IDENTITY_NUMBER = customerID;


            CustomerPINInfo[] _CustPINInfoArr = _customerPINInfoDTO.GetRecords();
            if (_CustPINInfoArr != null)
            {
                // Only the first returned record is used; any further records are ignored.
                _customerPINInfoDTO = _CustPINInfoArr[0];
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "No Record Found");
                // With no record, all three before-state columns are set to N/A and the method
                // returns before the field checks.
                tranLog.RESERVED200_1 = "N/A";
                tranLog.RESERVED200_2 = "N/A";
                tranLog.RESERVED200_3 = "N/A";
                return;
            }
            //PIN_TYPE_CODE
            if (_customerPINInfoDTO.PIN_TYPE_CODE != null)
            {
                tranLog.RESERVED200_1 = _customerPINInfoDTO.PIN_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "PIN Type: " + _customerPINInfoDTO.PIN_TYPE_CODE);
            }
            //CUST_TYPE_CODE
            if (_customerPINInfoDTO.CUST_TYPE_CODE != null)
            {
                tranLog.RESERVED200_2 = _customerPINInfoDTO.CUST_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Type: " + _customerPINInfoDTO.CUST_TYPE_CODE);
            }
            //CUSTOMER_STATUS_CODE
            if (_customerPINInfoDTO.CUSTOMER_STATUS_CODE != null)
            {
                tranLog.RESERVED200_3 = _customerPINInfoDTO.CUSTOMER_STATUS_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Status: " + _customerPINInfoDTO.CUSTOMER_STATUS_CODE);
            }
        }

        /// <summary>
        /// Does the same as the string overload, but takes records the caller already fetched. It
        /// does not set CUSTOMER_ID and does not require an identity, and a null array produces the
        /// N/A values.
        /// </summary>
        private void logCustomerOldStatus(CustomerPINInfo[] _custPINInfoArr)
        {
            string methodName = "logCustomerOldStatus";
            string className = this.GetType().FullName.ToString();

            CustomerPINInfo _customerPINInfoDTO = new CustomerPINInfo();

            if (_custPINInfoArr != null)
            {
                _customerPINInfoDTO = _custPINInfoArr[0];
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "No Record Found");
                tranLog.RESERVED200_1 = "N/A";
                tranLog.RESERVED200_2 = "N/A";
                tranLog.RESERVED200_3 = "N/A";
                return;
            }
            //PIN_TYPE_CODE
            if (_customerPINInfoDTO.PIN_TYPE_CODE != null)
            {
                tranLog.RESERVED200_1 = _customerPINInfoDTO.PIN_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "PIN Type: " + _customerPINInfoDTO.PIN_TYPE_CODE);
            }
            //CUST_TYPE_CODE
            if (_customerPINInfoDTO.CUST_TYPE_CODE != null)
            {
                tranLog.RESERVED200_2 = _customerPINInfoDTO.CUST_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Type: " + _customerPINInfoDTO.CUST_TYPE_CODE);
            }
            //CUSTOMER_STATUS_CODE
            if (_customerPINInfoDTO.CUSTOMER_STATUS_CODE != null)
            {
                tranLog.RESERVED200_3 = _customerPINInfoDTO.CUSTOMER_STATUS_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Status: " + _customerPINInfoDTO.CUSTOMER_STATUS_CODE);
            }
        }

        /// <summary>
        /// Captures the after-change profile into RESERVED200_4 to RESERVED200_6. It reads the
        /// stored record again, so the values show the state at the moment of the call, and the
        /// caller must invoke it after the update is saved for it to record the new status. A null
        /// ID throws.
        /// </summary>
        private void logCustomerNewStatus(string customerID)
        {
            string methodName = "logCustomerNewStatus";
            string className = this.GetType().FullName.ToString();

            if (customerID != null)
            {
                tranLog.CUSTOMER_ID = customerID;
                Core.Logger.logDebug(className, methodName, "Identity Number: " + customerID);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Identity Number is Missing");
                throw new Exception("Identity Number is Missing");
            }

            CustomerPINInfo _customerPINInfoDTO = new CustomerPINInfo();
            _customerPINInfoDTO.IDENTITY_NUMBER = customerID;


            CustomerPINInfo[] _CustPINInfoArr = _customerPINInfoDTO.GetRecords();
            if (_CustPINInfoArr != null)
            {
                _customerPINInfoDTO = _CustPINInfoArr[0];
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "No Record Found");
                tranLog.RESERVED200_4 = "N/A";
                tranLog.RESERVED200_5 = "N/A";
                tranLog.RESERVED200_6 = "N/A";
                return;
            }

            //PIN_TYPE_CODE
            if (_customerPINInfoDTO.PIN_TYPE_CODE != null)
            {
                tranLog.RESERVED200_4 = _customerPINInfoDTO.PIN_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "PIN Type: " + _customerPINInfoDTO.PIN_TYPE_CODE);
            }
            //CUST_TYPE_CODE
            if (_customerPINInfoDTO.CUST_TYPE_CODE != null)
            {
                tranLog.RESERVED200_5 = _customerPINInfoDTO.CUST_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Type: " + _customerPINInfoDTO.CUST_TYPE_CODE);
            }
            //CUSTOMER_STATUS_CODE
            if (_customerPINInfoDTO.CUSTOMER_STATUS_CODE != null)
            {
                tranLog.RESERVED200_6 = _customerPINInfoDTO.CUSTOMER_STATUS_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Status: " + _customerPINInfoDTO.CUSTOMER_STATUS_CODE);
            }
        }

        /// <summary>
        /// Array overload of logCustomerNewStatus. It uses records the caller already holds, leaves
        /// CUSTOMER_ID untouched and writes N/A to the after-state columns when the array is null.
        /// </summary>
        private void logCustomerNewStatus(CustomerPINInfo[] _custPINInfoArr)
        {
            string methodName = "logCustomerNewStatus";
            string className = this.GetType().FullName.ToString();

            CustomerPINInfo _customerPINInfoDTO = new CustomerPINInfo();

            if (_custPINInfoArr != null)
            {
                _customerPINInfoDTO = _custPINInfoArr[0];
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "No Record Found");
                tranLog.RESERVED200_4 = "N/A";
                tranLog.RESERVED200_5 = "N/A";
                tranLog.RESERVED200_6 = "N/A";
                return;
            }

            //PIN_TYPE_CODE
            if (_customerPINInfoDTO.PIN_TYPE_CODE != null)
            {
                tranLog.RESERVED200_4 = _customerPINInfoDTO.PIN_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "PIN Type: " + _customerPINInfoDTO.PIN_TYPE_CODE);
            }
            //CUST_TYPE_CODE
            if (_customerPINInfoDTO.CUST_TYPE_CODE != null)
            {
                tranLog.RESERVED200_5 = _customerPINInfoDTO.CUST_TYPE_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Type: " + _customerPINInfoDTO.CUST_TYPE_CODE);
            }
            //CUSTOMER_STATUS_CODE
            if (_customerPINInfoDTO.CUSTOMER_STATUS_CODE != null)
            {
                tranLog.RESERVED200_6 = _customerPINInfoDTO.CUSTOMER_STATUS_CODE;
                Core.Logger.logDebug(className, methodName, "Customer Status: " + _customerPINInfoDTO.CUSTOMER_STATUS_CODE);
            }
        }

        /// <summary>
        /// Logs the customer ID when present and always sets the service code. A missing ID does
        /// not stop the request.
        /// </summary>
        private void processGetCustomerMobileDTO(ref ChannelHeader header, ref GetCustomerMobileRequsetDTO _getCustMobileDTO, string transactionCode)
        {
            string methodName = "processGenerateOTPReqDTO";
            string className = this.GetType().FullName.ToString();

            //CustomerID
            if (_getCustMobileDTO.CustomerID != null)
            {
                tranLog.CUSTOMER_ID = _getCustMobileDTO.CustomerID;
                Core.Logger.logDebug(className, methodName, "Customer ID: " + _getCustMobileDTO.CustomerID);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Customer ID is Missing");
            }


            tranLog.SERVICE_CODE = transactionCode;
        }

        /// <summary>
        /// Only debug-logs the account number and sets the service code. Unlike
        /// processCheckTPINStatusReqDTO, it does not store the account number in tranLog and does
        /// not reject a null one.
        /// </summary>
        private void processGetAccountSummary(ref ChannelHeader header, ref Messaging.DTO.Account.AccountSummaryRequsetDTO _requestDTO, string transactionCode)
        {
            string methodName = "processGetAccountSummary";
            string className = this.GetType().FullName.ToString();

            if (_requestDTO.AccountNumber != null)
            {
                Core.Logger.logDebug(className, methodName, "Account Number: " + _requestDTO.AccountNumber);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Account Number is Missing");
            }

            tranLog.SERVICE_CODE = transactionCode;

        }

        /// <summary>
        /// Same pattern as processGetAccountSummary: the account number is debug-logged only, and a
        /// null account number is tolerated.
        /// </summary>
        private void processGetAccountBalance(ref ChannelHeader header, ref Messaging.DTO.Account.AccountBalanceRequsetDTO _requestDTO, string transactionCode)
        {
            string methodName = "processGetAccountBalance";
            string className = this.GetType().FullName.ToString();

            if (_requestDTO.AccountNumber != null)
            {
                Core.Logger.logDebug(className, methodName, "Account Number: " + _requestDTO.AccountNumber);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Account Number is Missing");
            }

            tranLog.SERVICE_CODE = transactionCode;
        }
        /// <summary>
        /// Same pattern again for the mini statement: tranLog receives only the service code.
        /// </summary>
        private void processGetAccountMiniStmt(ref ChannelHeader header, ref Messaging.DTO.Account.AccountMiniStatementRequsetDTO _requestDTO, string transactionCode)
        {
            string methodName = "processGetAccountMiniStmt";
            string className = this.GetType().FullName.ToString();

            if (_requestDTO.AccountNumber != null)
            {
                Core.Logger.logDebug(className, methodName, "Account Number: " + _requestDTO.AccountNumber);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Account Number is Missing");
            }

            tranLog.SERVICE_CODE = transactionCode;
        }

        /// <summary>
        /// Same pattern for product info: the account number is neither stored nor validated, only
        /// the service code is logged.
        /// </summary>
        private void processGetCustomerProductInfo(ref ChannelHeader header, ref Messaging.DTO.Customer.CustomerProductInfoRequsetDTO _requestDTO, string transactionCode)
        {
            string methodName = "processGetCustomerProductInfo";
            string className = this.GetType().FullName.ToString();

            if (_requestDTO.AccountNumber != null)
            {
                Core.Logger.logDebug(className, methodName, "Account Number: " + _requestDTO.AccountNumber);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Account Number is Missing");
            }

            tranLog.SERVICE_CODE = transactionCode;

        }

        /// <summary>
        /// Appends a local-time stamp in the format yyyyMMddHHmmssfff: 17 digits from four-digit
        /// year through milliseconds on a 24-hour clock. Two calls for the same identity give
        /// different phrases unless they fall in the same millisecond.
        /// </summary>
        private string prepareChallengePhrase(string identityNumber)
        {
            string dateTimeStamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            string challengePhrase = identityNumber + dateTimeStamp;
            return challengePhrase;
        }

        private void processHeader(ref ChannelHeader header)
        {
            // Runs before the channel ID check, so it is applied even to a header that is then
            // rejected. header.error is read again at the end of this method and must be non-null
            // by then.
            setPendingError(ref header);
            string methodName = "processHeader";
            string className = this.GetType().FullName.ToString();

            // A new message ID is generated on every call, including one that then fails the
            // channel ID check.
            string messageID = generateMessageID();
            // An existing tranLog is reused. Fields written earlier on this instance survive and
            // are overwritten only where this method assigns them.
            if (tranLog == null)
            {
                tranLog = new FENVIVIA.EAI.Entity.Log.TransactionLog();
            }

            //Channel ID
            if (header.ChannelID != null)
            {
                Core.Logger.logDebug(className, methodName, "Channel ID: " + header.ChannelID);
            }
            else
            {
                // Channel ID is the only mandatory header field. When it is missing, nothing from
                // the header reaches tranLog and the message ID is not stored.
                throw new Exception("Channel ID Not found");
            }

            tranLog.MESSAGE_ID = messageID;
            tranLog.NETWORK_ID = header.ChannelID;

            //Reference
            if (header.ReferenceID != null)
            {
                tranLog.NETWORK_MESSAGE_ID = header.ReferenceID;
                Core.Logger.logDebug(className, methodName, "Channel Reference: " + header.ReferenceID);
            }

            //Session
            if (header.SessionId != null)
            {
                tranLog.NETWORK_SESSION_ID = header.SessionId;
                Core.Logger.logDebug(className, methodName, "Channel Session ID: " + header.SessionId);
            }

            if (header.IP != null)
                tranLog.IP = header.IP;

            //User ID
            if (header.UserId != null)
            {
                tranLog.USER_ID = header.UserId;
                Core.Logger.logDebug(className, methodName, "Channel User ID: " + header.UserId);
            }

            // The header's customer ID is written here and may be overwritten by later helpers
            // that also set CUSTOMER_ID from the request body.
            if (header.CustomerID != null)
                tranLog.CUSTOMER_ID = header.CustomerID;

            tranLog.ERROR_CODE = header.error.ErrorCode;
            // Tags the entry with the fixed module value CHANNEL, after the error code from the
            // header has been copied.
            tranLog.MODULE_ID = "CHANNEL";
        }

        /// <summary>
        /// Loads an XML file whose path is the SAMPLE_MESSAGES_PATH setting joined to filePath by
        /// plain concatenation, so one of them must supply the separator. It returns the root
        /// element's outer XML, which leaves out any XML declaration. A missing file or malformed
        /// XML throws from Load.
        /// </summary>
        private string loadStringFromXML(string filePath)
        {
            XmlDocument responseDoc = new XmlDocument();

            responseDoc.Load(ConfigurationManager.AppSettings["SAMPLE_MESSAGES_PATH"] + filePath);

            string response = responseDoc.DocumentElement.OuterXml;
            responseDoc = null;
            return response;
        }

        /// <summary>
        /// SERVICE_CODE is set before validation, so a rejected request still logs it. Only a null
        /// account number throws; an empty one passes.
        /// </summary>
        private void processCheckTPINStatusReqDTO(ref ChannelHeader header, ref GetTPINStatusRequestDTO _checkTPINStatusRequestDTO, string transactionCode)
        {
            string methodName = "processCheckTPINStatusReqDTO";
            string className = this.GetType().FullName.ToString();

            tranLog.SERVICE_CODE = transactionCode;
            if (_checkTPINStatusRequestDTO.AccountNumber != null)
            {
                tranLog.ACCOUNT_NUMBER = _checkTPINStatusRequestDTO.AccountNumber;
                Core.Logger.logDebug(className, methodName, "Account Number: " + _checkTPINStatusRequestDTO.AccountNumber);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Account Number is Missing");
                throw new Exception("Account Number is missing");
            }

        }

        /// <summary>
        /// The customer ID must be non-null and non-empty. The service code is recorded before the
        /// check, so a rejection still carries it.
        /// </summary>
        private void processGetAccountBeneficiaryRequestDTO(ref ChannelHeader header, ref Messaging.DTO.Beneficiary.GetAccountBenficiaryRequestDTO _requestDTO, string transactionCode)
        {
            string methodName = "processGetAccountBeneficiaryRequestDTO";
            string className = this.GetType().FullName.ToString();

            tranLog.SERVICE_CODE = transactionCode;
            if (_requestDTO.CustomerID != null && _requestDTO.CustomerID != "")
            {
                tranLog.CUSTOMER_ID = _requestDTO.CustomerID;
                Core.Logger.logDebug(className, methodName, "Customer ID: " + _requestDTO.CustomerID);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Customer ID is Missing");
                throw new Exception("Customer ID is missing");
            }
        }

        /// <summary>
        /// Follows the same rule as the beneficiary request. The market segment is only
        /// debug-logged and may be null, which concatenates as an empty string.
        /// </summary>
        private void processGetCustomerLimitRequestDTO(ref ChannelHeader header, ref Messaging.DTO.Customer.GetCustomerLimitsRequestDTO _requestDTO, string transactionCode)
        {
            string methodName = "processGetCustomerLimitRequestDTO";
            string className = this.GetType().FullName.ToString();

            tranLog.SERVICE_CODE = transactionCode;
            if (_requestDTO.CustomerID != null && _requestDTO.CustomerID != "")
            {
                tranLog.CUSTOMER_ID = _requestDTO.CustomerID;
                Core.Logger.logDebug(className, methodName, "Customer ID: " + _requestDTO.CustomerID + " Market Segment: " + _requestDTO.CustomerMarketSegment);
            }
            else
            {
                Core.Logger.logDebug(className, methodName, "Customer ID is Missing");
                throw new Exception("Customer ID is missing");
            }
        }
    }
}
