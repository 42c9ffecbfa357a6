using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using FENVIVIA.Core;
using FENVIVIA.EAI.Entity.Log;
using FENVIVIA.EAI.FENVIVIAQueue;
using FENVIVIA.EAI.Translator.DatabaseConfig;
using FENVIVIA.EAI.Translator.DelimitedConfig;
using FENVIVIA.EAI.Translator.DTOs;
using FENVIVIA.EAI.Translator.MO;
using FENVIVIA.EAI.Utilities;
using FENVIVIA.EAI.WELBELOR.Entity;

namespace FENVIVIA.EAI.WELBELOR.BPE
{
    /// <summary>
    /// Base class of ChannelProxyService: the per-call message state, the channel error codes,
    /// the header error setters and mappers, the id generators and the OIS/FNS queue calls.
    /// </summary>
    public partial class AUBBPELibrary
    {
        #region Message state

        protected TransactionLog tranLog;
        protected MOManager _moManager;
        protected DTOManager _dtoManager;
        protected DBMOManager _dbmoManager;
        protected DMOManager _dmoManager;
        protected string MessageID;

        #endregion

        #region Error codes (appSettings)

        protected readonly string ProcessedOKError = ConfigurationManager.AppSettings["ERR_PROCESSED_OK"];
        protected readonly string ProcessedOKErrorDesc = ConfigurationManager.AppSettings["ERR_PROCESSED_OK_DESC"];
        protected readonly string PendingError = ConfigurationManager.AppSettings["ERR_PENDING"];
        protected readonly string PendingErrorDesc = ConfigurationManager.AppSettings["ERR_PENDING_DESC"];
        protected readonly string ExceptionError = ConfigurationManager.AppSettings["ERR_EXCEPTION"];
        protected readonly string ExceptionErrorDesc = ConfigurationManager.AppSettings["ERR_EXCEPTION_DESC"];
        protected readonly string CustomerNotRegisteredError = ConfigurationManager.AppSettings["ERR_CUSTOMER_NOT_REGISTERED"];
        protected readonly string CustomerNotRegisteredErrorDesc = ConfigurationManager.AppSettings["ERR_CUSTOMER_NOT_REGISTERED_DESC"];
        protected readonly string TPINGenRestErrorCode = ConfigurationManager.AppSettings["ERR_TPIN_GEN_RESTRICTED"];
        protected readonly string TPINGenRestErrorDesc = ConfigurationManager.AppSettings["ERR_TPIN_GEN_RESTRICTED_DESC"];
        protected readonly string ATMNetworkID = ConfigurationManager.AppSettings["ATM_NETWORK_ID"];

        // Success code of the FENVIVIA back-end services (OTP, TPIN, limits, beneficiaries).
        private readonly string FENVIVIAProcessedOK = ConfigurationManager.AppSettings["FENVIVIA_PROCESSED_OK"];
        // Success code of the WELBELOR bus and of the OIS/FNS queue replies.
        protected const string WELBELORProcessedOK = "00000";

        #endregion

        // Six-digit trace number behind the WELBELOR message id; random start, so a restart does
        // not repeat the numbers of the previous run within the same second.
        private static int welbelorTraceNumber = new Random().Next(1000000);
        // SAF record ids: seconds since 2020 at first use, then one more per call. Fits an int
        // until 2088 and does not repeat across restarts unless more than one id a second is taken.
        private static int recordSequence = (int)(DateTime.UtcNow - new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

        #region Header errors

        protected void setOK(ref ChannelHeader header)
        {
            setHeaderError(ref header, ProcessedOKError, ProcessedOKErrorDesc);
        }

        protected void setPendingError(ref ChannelHeader header)
        {
            setHeaderError(ref header, PendingError, PendingErrorDesc);
        }

        protected void setExceptionError(ref ChannelHeader header)
        {
            setHeaderError(ref header, ExceptionError, ExceptionErrorDesc);
        }

        /// <summary>
        /// Sets a channel error code and text on the header (codes are already channel codes).
        /// </summary>
        protected void mapFENVIVIAError(ref ChannelHeader header, string errorCode, string errorDescription)
        {
            setHeaderError(ref header, errorCode, errorDescription);
        }

        /// <summary>
        /// Copies the error a FENVIVIA back-end service returned in its header. Its success code
        /// becomes ProcessedOKError; a header without an error code becomes the exception error.
        /// </summary>
        protected void mapFENVIVIAError(ref ChannelHeader header, FENVIVIA.EAI.Entity.Header backEndHeader)
        {
            if (backEndHeader == null || backEndHeader.error == null || string.IsNullOrEmpty(backEndHeader.error.ErrorCode))
            {
                Logger.logDebug(this.GetType().FullName.ToString(), "mapFENVIVIAError", "Back-end header carries no error code", Logger.LOGLEVEL.ERROR);
                setExceptionError(ref header);
            }
            else if (backEndHeader.error.ErrorCode == FENVIVIAProcessedOK || backEndHeader.error.ErrorCode == ProcessedOKError)
            {
                setOK(ref header);
            }
            else
            {
                setHeaderError(ref header, backEndHeader.error.ErrorCode, backEndHeader.error.ErrorDescription);
            }
        }

        /// <summary>
        /// Maps a WELBELOR bus (or OIS/FNS) result: "00000" and ProcessedOKError become
        /// ProcessedOKError/Desc, any other code is copied with its text.
        /// </summary>
        protected void mapWELBELORError(ref ChannelHeader header, string errorCode, string errorDescription)
        {
            if (errorCode == WELBELORProcessedOK || errorCode == ProcessedOKError)
            {
                setOK(ref header);
            }
            else
            {
                setHeaderError(ref header, errorCode, errorDescription);
            }
        }

        private void setHeaderError(ref ChannelHeader header, string errorCode, string errorDescription)
        {
            if (header == null)
            {
                header = new ChannelHeader();
            }
            if (header.error == null)
            {
                header.error = new Error();
            }
            header.error.ErrorCode = errorCode;
            header.error.ErrorDescription = errorDescription;
            Logger.logDebug(this.GetType().FullName.ToString(), "setHeaderError", "Error Code [" + errorCode + "] Description [" + errorDescription + "]");
        }

        #endregion

        #region Identifiers

        protected string generateMessageID()
        {
            MessageID = Guid.NewGuid().ToString("N");
            return MessageID;
        }

        /// <summary>
        /// yyyyMMddHHmmss followed by a six-digit trace number (20 digits).
        /// </summary>
        protected string generatedWELBELORMessageID()
        {
            int trace = (int)((uint)Interlocked.Increment(ref welbelorTraceNumber) % 1000000);
            return DateTime.Now.ToString("yyyyMMddHHmmss") + trace.ToString("D6");
        }

        /// <summary>
        /// TxnDate of the WELBELOR request header, YYYYMMDD.
        /// </summary>
        protected string generateWELBELORTimeStamp()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        protected string generatedSeq()
        {
            return Interlocked.Increment(ref recordSequence).ToString();
        }

        // The id of the logged transaction when there is one, so back-end calls can be traced to it.
        private string currentMessageID()
        {
            if (tranLog != null && !string.IsNullOrEmpty(tranLog.MESSAGE_ID))
            {
                return tranLog.MESSAGE_ID;
            }
            return generateMessageID();
        }

        #endregion

        #region Helpers

        protected string getMaskedCardNumber(string cardNumber)
        {
            return new Utility().getMaskCardNumber(cardNumber);
        }

        /// <summary>
        /// Indented XML for the log; text that is not XML comes back unchanged.
        /// </summary>
        protected string PrettyPrint(string xml)
        {
            try
            {
                return XDocument.Parse(xml).ToString();
            }
            catch (Exception)
            {
                return xml;
            }
        }

        protected void prepareFENVIVIABankEndHeader(ref FENVIVIA.EAI.Entity.Header backEndHeader, ChannelHeader header)
        {
            if (backEndHeader == null)
            {
                backEndHeader = new FENVIVIA.EAI.Entity.Header();
            }
            backEndHeader.ChannelID = header.ChannelID;
            backEndHeader.ReferenceID = currentMessageID();
            backEndHeader.TimeStamp = header.TimeStamp;
        }

        /// <summary>
        /// Drops the per-call message managers; called last, after the log update has read them.
        /// </summary>
        protected void freeResources()
        {
            _moManager = null;
            _dtoManager = null;
            _dbmoManager = null;
            _dmoManager = null;
        }

        #endregion

        #region OIS / FNS

        protected void SendToOIS(ref ChannelHeader header, out string response, string serviceCode)
        {
            sendToQueue(ref header, out response, serviceCode, "OIS_URL", "SendToOIS");
        }

        protected void SendToFNS(ref ChannelHeader header, out string response, string serviceCode)
        {
            sendToQueue(ref header, out response, serviceCode, "FNS_URL", "SendToFNS");
        }

        /// <summary>
        /// Posts the internal message as &lt;Request ServiceCode MessageID&gt; + Int* elements to
        /// the address in appSettings[urlKey]. Each Int* element of the reply replaces the internal
        /// field of its name; Code/Desc go to the header through mapWELBELORError. A back end that
        /// cannot be reached or answers without a Code throws; the callers' catches then set the
        /// exception error.
        /// </summary>
        private void sendToQueue(ref ChannelHeader header, out string response, string serviceCode, string urlKey, string callingMethod)
        {
            string procName = this.GetType().FullName.ToString();
            Logger.logDebug(procName, callingMethod, "**********Entered Method**********");

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw new ArgumentException("Service code is missing");
            }

            XElement request = new XElement("Request",
                new XAttribute("ServiceCode", serviceCode),
                new XAttribute("MessageID", currentMessageID()),
                _moManager._internalMessageElements.Where(isInternalField).Select(e => new XElement(e)));
            Logger.logDebug(procName, callingMethod, "Request [" + request.ToString() + "]");

            FENVIVIAQueueClient queue = new FENVIVIAQueueClient(ConfigurationManager.AppSettings[urlKey]);
            response = queue.SendMessage(request.ToString(SaveOptions.DisableFormatting));
            Logger.logDebug(procName, callingMethod, "Response [" + PrettyPrint(response) + "]");

            XElement reply = XElement.Parse(response);
            XElement code = reply.Element("Code");
            if (code == null)
            {
                throw new Exception(callingMethod + ": reply without Code");
            }

            foreach (IGrouping<string, XElement> field in reply.Elements().Where(isInternalField).GroupBy(e => e.Name.LocalName))
            {
                replaceField(_moManager._internalMessageElements, field.Key, field);
                // The log update reads the DTO manager; keep it in step when it holds its own list.
                if (_dtoManager != null && _dtoManager._internalMessageElements != null
                    && !ReferenceEquals(_dtoManager._internalMessageElements, _moManager._internalMessageElements))
                {
                    replaceField(_dtoManager._internalMessageElements, field.Key, field);
                }
            }

            mapWELBELORError(ref header, code.Value, (string)reply.Element("Desc") ?? "");
            Logger.logDebug(procName, callingMethod, "**********Existing Message**********");
        }

        private static bool isInternalField(XElement element)
        {
            return element.Name.LocalName.StartsWith("Int", StringComparison.Ordinal);
        }

        private static void replaceField(List<XElement> elements, string name, IEnumerable<XElement> values)
        {
            elements.RemoveAll(e => e.Name.LocalName == name);
            elements.AddRange(values.Select(v => new XElement(v)));
        }

        #endregion
    }
}
