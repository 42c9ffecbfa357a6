/*
 * Helpers that the channel operations call to reach the back ends, each reporting its outcome both
 * as a bool and through the ChannelHeader's error. The OIS/FNS helpers put their inputs into the
 * internal message in _moManager, send it under a service code looked up in appSettings, and leave
 * the reply's fields there for the caller to read or turn into a response; only the posting
 * transfer goes to FNS. The TPIN and limit helpers call service clients with a FENVIVIA header
 * built from the channel header and copy the service's error back. Exceptions do not escape: they
 * are logged, the header gets the exception error, and the helper returns false.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;
using FENVIVIA.Core;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement;

namespace FENVIVIA.EAI.WELBELOR.BPE
{
    // The back-end helpers (OIS/FNS requests under their own service codes), the TPIN helpers and the
    // customer limit helpers.
    public partial class AUBBPELibrary
    {
        #region OIS / FNS helpers

        // The last MINI_STMT_TRANSACTION_COUNT transactions of IntAccountNumber.
        protected bool getAccountMiniStmtHelper(ref ChannelHeader header)
        {
            // The count comes from appSettings MINI_STMT_TRANSACTION_COUNT and is placed in the
            // message before it is sent.
            _moManager.setFieldValue("IntNoOfTransactions", ConfigurationManager.AppSettings["MINI_STMT_TRANSACTION_COUNT"]);
            // Sent to OIS; the statement lines stay in _moManager for the caller.
            return sendHelperRequest(ref header, "SERVICECODE_GET_ACCOUNT_MINI_STMT", false, "getAccountMiniStmtHelper");
        }

        /// <summary>
        /// GetNXPCustomerProfile calls this after parsing the channel request and then builds its
        /// response from _moManager.
        /// </summary>
        protected bool getAccountDetailHelper(ref ChannelHeader header)
        {
            return sendHelperRequest(ref header, "SERVICECODE_GET_ACCOUNT_DETAIL", false, "getAccountDetailHelper");
        }

        protected bool getCustomerInformationHelper(ref ChannelHeader header)
        {
            return sendHelperRequest(ref header, "SERVICECODE_GET_CUSTOMER_INFORMATION", false, "getCustomerInformationHelper");
        }

        protected bool getLoanSummaryHelper(ref ChannelHeader header)
        {
            return sendHelperRequest(ref header, "SERVICECODE_GET_LOAN_SUMMARY", false, "getLoanSummaryHelper");
        }

        // Looks up IntAccountNumber: the account holder's CIF, retail/corporate flag and remedial flag.
        protected bool validateAccountNumberHelper(ref ChannelHeader header, ref string cif, ref string corporateFlag, ref string remedialFlag)
        {
            return validateIdentityHelper(ref header, "SERVICECODE_VALIDATE_ACCOUNT", "validateAccountNumberHelper", ref cif, ref corporateFlag, ref remedialFlag);
        }

        // Looks up IntCardNumber: as for an account; the reply's IntJointAccountFlag stays in the message for the caller.
        protected bool validateCardForTPINHelper(ref ChannelHeader header, ref string cif, ref string corporateFlag, ref string remedialFlag)
        {
            return validateIdentityHelper(ref header, "SERVICECODE_VALIDATE_CARD", "validateCardForTPINHelper", ref cif, ref corporateFlag, ref remedialFlag);
        }

        /// <summary>
        /// Shared by the account and card lookups; on failure cif and both flags keep the values
        /// the caller passed in.
        /// </summary>
        private bool validateIdentityHelper(ref ChannelHeader header, string serviceCodeKey, string callingMethod, ref string cif, ref string corporateFlag, ref string remedialFlag)
        {
            if (!sendHelperRequest(ref header, serviceCodeKey, false, callingMethod))
            {
                return false;
            }
            // Read only after a ProcessedOKError reply.
            cif = _moManager.getFieldValue("IntCIFNumber");
            corporateFlag = _moManager.getFieldValue("IntRetailCorporateFlag");
            remedialFlag = _moManager.getFieldValue("IntRemedialFlag");
            Logger.logDebug(this.GetType().FullName.ToString(), callingMethod, "CIF [" + cif + "] Retail/Corporate [" + corporateFlag + "] Remedial [" + remedialFlag + "]");
            return true;
        }

        // Validates a transfer or a bill payment without posting it.
        protected bool validateTransferPaymentHelper(ref ChannelHeader header)
        {
            // With validateOnly true the request goes to OIS under SERVICECODE_VALIDATE_TRANSFER
            // and nothing is posted.
            return transferPaymentHelper(ref header, true);
        }

        // Posts the transfer in FNS; with validateOnly it is only validated, in OIS.
        protected bool transferPaymentHelper(ref ChannelHeader header, bool validateOnly)
        {
            // FNS takes the amount as IntTransferAmount in IntTransferCurrency: the utility bill payment names the
            // amount IntKWDAmount, the transfer requests name the currency IntFromCurrency.
            if (_moManager.getFieldValue("IntTransferAmount") == "")
            {
                // Filled only while the field is empty, so an amount the request already gave is
                // kept: a bill payment with IntKWDAmount 12.500 and no IntTransferAmount sends
                // IntTransferAmount 12.500.
                _moManager.setFieldValue("IntTransferAmount", _moManager.getFieldValue("IntKWDAmount"));
            }
            if (_moManager.getFieldValue("IntTransferCurrency") == "")
            {
                // The same rule applies to the currency, which is copied from IntFromCurrency.
                _moManager.setFieldValue("IntTransferCurrency", _moManager.getFieldValue("IntFromCurrency"));
            }
            // Both paths send the fields normalized above.
            if (validateOnly)
            {
                return sendHelperRequest(ref header, "SERVICECODE_VALIDATE_TRANSFER", false, "validateTransferPaymentHelper");
            }
            // This is the only call in this file that sends to FNS.
            return sendHelperRequest(ref header, "SERVICECODE_TRANSFER_PAYMENT", true, "transferPaymentHelper");
        }

        // Sends the internal message under the service code that appSettings[serviceCodeKey] holds; true when the
        // back end answered ProcessedOKError. The reply's fields are then in _moManager, its code in the header.
        private bool sendHelperRequest(ref ChannelHeader header, string serviceCodeKey, bool toFNS, string callingMethod)
        {
            string procName = this.GetType().FullName.ToString();
            // serviceCodeKey names the appSettings entry; its value is the service code that is
            // sent and logged.
            string serviceCode = ConfigurationManager.AppSettings[serviceCodeKey];
            string response = "";
            try
            {
                Logger.logDebug(procName, callingMethod, "Sending [" + serviceCode + "] to " + (toFNS ? "FNS" : "OIS"));
                if (toFNS)
                {
                    SendToFNS(ref header, out response, serviceCode);
                }
                else
                {
                    SendToOIS(ref header, out response, serviceCode);
                }
                // Any other code returns false and leaves the back end's error in the header.
                return header.error.ErrorCode == ProcessedOKError;
            }
            catch (Exception ex)
            {
                Logger.logDebug(procName, callingMethod, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(procName, callingMethod, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                // An exception replaces the header's error with the exception error.
                setExceptionError(ref header);
                return false;
            }
        }

        #endregion

        #region Cards, TPIN and currencies

        // "PREPAID" when the card number starts with one of the BINs in appSettings PREPAID_CARD_BINS, else "CREDIT".
        protected string getCardType(string cardNumber)
        {
            // A null card number is CREDIT; otherwise each configured BIN is tested as an ordinal
            // prefix, so with PREPAID_CARD_BINS set to 123456, 654321 the card 6543210000000000 is
            // PREPAID. Empty entries are dropped by getConfigList, so none can match every card.
            string cardType = cardNumber != null && getConfigList("PREPAID_CARD_BINS").Any(bin => cardNumber.StartsWith(bin, StringComparison.Ordinal)) ? "PREPAID" : "CREDIT";
            Logger.logDebug(this.GetType().FullName.ToString(), "getCardType", "Card Type [" + cardType + "]");
            return cardType;
        }

        // Refuses TPIN generation (TPINGenRestErrorCode) for the retail/corporate flags in appSettings
        // TPIN_GEN_RESTRICTED_CORPORATE_FLAGS and the remedial flags in TPIN_GEN_RESTRICTED_REMEDIAL_FLAGS.
        protected bool checkIfTPINGenAllowed(ref ChannelHeader header, string corporateFlag, string remedialFlag)
        {
            // Both lists must miss; matching is exact and case-sensitive, so with
            // TPIN_GEN_RESTRICTED_REMEDIAL_FLAGS set to Y a remedial flag of Y is refused and y is
            // allowed.
            bool allowed = !getConfigList("TPIN_GEN_RESTRICTED_CORPORATE_FLAGS").Contains(corporateFlag)
                && !getConfigList("TPIN_GEN_RESTRICTED_REMEDIAL_FLAGS").Contains(remedialFlag);
            Logger.logDebug(this.GetType().FullName.ToString(), "checkIfTPINGenAllowed", "Retail/Corporate [" + corporateFlag + "] Remedial [" + remedialFlag + "] Allowed [" + allowed + "]");
            if (!allowed)
            {
                // Only a refusal sets the header; an allowed customer leaves it unchanged.
                mapFENVIVIAError(ref header, TPINGenRestErrorCode, TPINGenRestErrorDesc);
            }
            return allowed;
        }

        private static string[] getConfigList(string key)
        {
            // A missing key gives an empty array; entries are trimmed and empty ones dropped, so "
            // A, ,B " gives A and B.
            return (ConfigurationManager.AppSettings[key] ?? "").Split(',').Select(v => v.Trim()).Where(v => v != "").ToArray();
        }

        protected bool verifyTPINHelper(ref ChannelHeader header, string cif, string encryptedTPIN)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = "verifyTPINHelper";
            bool bVerified = false;
            TPINManagementServiceClient tpinClient = null;
            try
            {
                // The endpoint configuration name comes from appSettings
                // TPINMANAGEMENTSERVICE_BINDING.
                tpinClient = new TPINManagementServiceClient(ConfigurationManager.AppSettings["TPINMANAGEMENTSERVICE_BINDING"].ToString());
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                // The FENVIVIA header is built from the channel header and passed by ref, so the
                // service's error comes back in it.
                prepareFENVIVIABankEndHeader(ref fenviviaHeader, header);
                bVerified = tpinClient.VerifyEncryptedTPIN(ref fenviviaHeader, cif, encryptedTPIN);
                // Closed before the error is mapped; if Close throws, the catch aborts the client
                // instead.
                tpinClient.Close();
                // The header is set whatever bVerified is, so a caller has two results to read:
                // the bool and the mapped error.
                mapTPINError(fenviviaHeader, ref header);
                Logger.logDebug(procName, callingMethod, "Verified [" + bVerified + "]");
            }
            catch (Exception ex)
            {
                // Abort rather than Close, because the client may be faulted after an exception.
                if (tpinClient != null) tpinClient.Abort();
                Logger.logDebug(procName, callingMethod, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(procName, callingMethod, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                setExceptionError(ref header);
                bVerified = false;
            }
            return bVerified;
        }

        // The TPIN service answers like the other FENVIVIA services.
        protected void mapTPINError(FENVIVIA.EAI.Entity.Header tpinHeader, ref ChannelHeader header)
        {
            // A reply without an error object logs an empty code; the mapping itself is left to
            // mapFENVIVIAError.
            Logger.logDebug(this.GetType().FullName.ToString(), "mapTPINError", "TPIN Service Error [" + (tpinHeader.error == null ? "" : tpinHeader.error.ErrorCode) + "]");
            mapFENVIVIAError(ref header, tpinHeader);
        }

        // Fills CurrencyDescArb of each rate in the reply (an element with a CurrencyCode child) from the section
        // CurrencyArabicName (currency code = Arabic name); a code not listed keeps what OIS sent.
        protected void setCurrencyArabicName()
        {
            // A section that is missing or not a NameValueCollection is logged, and the rates are
            // left as OIS sent them.
            NameValueCollection arabicNames = ConfigurationManager.GetSection("CurrencyArabicName") as NameValueCollection;
            if (arabicNames == null)
            {
                Logger.logDebug(this.GetType().FullName.ToString(), "setCurrencyArabicName", "Section CurrencyArabicName not found", Logger.LOGLEVEL.ERROR);
                return;
            }
            // Any element at any depth with a CurrencyCode child counts as a rate; the list is
            // taken before editing, so adding CurrencyDescArb elements does not disturb the walk.
            foreach (XElement rate in _moManager._internalMessageElements.SelectMany(e => e.DescendantsAndSelf()).Where(e => e.Element("CurrencyCode") != null).ToList())
            {
                // The code is trimmed before the lookup, so " USD " finds the entry USD.
                string arabicName = arabicNames[rate.Element("CurrencyCode").Value.Trim()];
                if (arabicName != null)
                {
                    // Creates CurrencyDescArb when it is absent and replaces its value when it is
                    // present.
                    rate.SetElementValue("CurrencyDescArb", arabicName);
                }
            }
        }

        #endregion

        #region Customer limits

        // The limit a transfer counts against, as text: channel, market segment and limit service key.
        protected string prepareTransfLimitKey(string channelID, string serviceCode, string marketSegment)
        {
            // For channel IVR, segment R and a service code equal to SERVICECODE_PAY_BILL the key
            // is IVR_R_BILL_PAYMENT; a service code with no limit throws from getLimitServiceKey,
            // and nothing here catches it.
            string limitKey = channelID + "_" + marketSegment + "_" + getLimitServiceKey(serviceCode).ToString();
            Logger.logDebug(this.GetType().FullName.ToString(), "prepareTransfLimitKey", "Limit Key [" + limitKey + "]");
            return limitKey;
        }

        protected bool verifyCustomerLimitHelper(ref ChannelHeader header, string cif, string marketSegment, string serviceCode, string amount)
        {
            // Verification sends the market segment along with the customer.
            return customerLimitHelper(ref header, cif, marketSegment, serviceCode, amount, false);
        }

        protected bool updateCustomerLimitHelper(ref ChannelHeader header, string cif, string serviceCode, string amount)
        {
            // The update call takes no customer object, so no segment is passed.
            return customerLimitHelper(ref header, cif, "", serviceCode, amount, true);
        }

        // Verifies the amount against the customer's limit (update: adds it to the used amount); the limit
        // service's answer goes to the header.
        private bool customerLimitHelper(ref ChannelHeader header, string cif, string marketSegment, string serviceCode, string amount, bool update)
        {
            string procName = this.GetType().FullName.ToString();
            string callingMethod = update ? "updateCustomerLimitHelper" : "verifyCustomerLimitHelper";
            bool bSuccess = false;
            LimitManagementServiceClient limitClient = null;
            try
            {
                // Inside the try, so an unmapped service code becomes the exception error and a
                // false result.
                limitServiceKeyIdentifier serviceKey = getLimitServiceKey(serviceCode);
                Logger.logDebug(procName, callingMethod, "CIF [" + cif + "] Segment [" + marketSegment + "] Key [" + serviceKey + "] Amount [" + amount + "]");
                // Uses the client's default endpoint configuration, unlike the TPIN client.
                limitClient = new LimitManagementServiceClient();
                FENVIVIA.EAI.Entity.Header fenviviaHeader = new FENVIVIA.EAI.Entity.Header();
                prepareFENVIVIABankEndHeader(ref fenviviaHeader, header);
                if (update)
                {
                    bSuccess = limitClient.UpdateCustomerLimit(ref fenviviaHeader, cif, amount, serviceKey);
                }
                else
                {
                    // The CIF serves as both customer keys, and the segment goes in
                    // CustomerTypeCode.
                    FENVIVIA.EAI.Entity.Customer customer = new FENVIVIA.EAI.Entity.Customer();
                    customer.CustomerId = cif;
                    customer.RelationshipNum = cif;
                    customer.CustomerTypeCode = marketSegment;
                    bSuccess = limitClient.VerifyCustomerLimit(ref fenviviaHeader, customer, amount, serviceKey);
                }
                limitClient.Close();
                // The service's error is copied to the channel header whatever bSuccess is.
                mapFENVIVIAError(ref header, fenviviaHeader);
                Logger.logDebug(procName, callingMethod, "Result [" + bSuccess + "]");
            }
            catch (Exception ex)
            {
                if (limitClient != null) limitClient.Abort();
                Logger.logDebug(procName, callingMethod, "Exception: " + ex.Message.ToString(), Logger.LOGLEVEL.ERROR);
                if (ex.InnerException != null)
                    Logger.logDebug(procName, callingMethod, "Exception: " + ex.InnerException.Message.ToString(), Logger.LOGLEVEL.ERROR);
                setExceptionError(ref header);
                bSuccess = false;
            }
            return bSuccess;
        }

        // Funds transfers (validate, execute) count against one limit, bill payments (validate, pay) against another.
        private limitServiceKeyIdentifier getLimitServiceKey(string serviceCode)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            // Bill payment codes are tested first, so a code configured for both kinds counts as
            // BILL_PAYMENT; null matches neither.
            if (serviceCode != null && (serviceCode == settings["SERVICECODE_VAL_BILLS_PAYMENT"] || serviceCode == settings["SERVICECODE_PAY_BILL"]))
            {
                return limitServiceKeyIdentifier.BILL_PAYMENT;
            }
            if (serviceCode != null && (serviceCode == settings["SERVICECODE_VAL_FUNDS_TRANSFER"] || serviceCode == settings["SERVICECODE_EXECUTE_FUNDS_TRANSFER"]))
            {
                return limitServiceKeyIdentifier.FUNDS_TRANSFER;
            }
            // Any other code, null included, throws; customerLimitHelper catches this,
            // prepareTransfLimitKey does not.
            throw new Exception("No customer limit for service code [" + serviceCode + "]");
        }

        #endregion
    }
}
