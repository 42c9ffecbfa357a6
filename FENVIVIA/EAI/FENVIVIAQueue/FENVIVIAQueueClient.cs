using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using FENVIVIA.Core;

namespace FENVIVIA.EAI.FENVIVIAQueue
{
    /// <summary>
    /// Posts one XML message to a back-end queue address over HTTP and returns the reply text.
    /// A back end that cannot be reached or answers with an HTTP error makes SendMessage throw
    /// (WebException); the caller decides what that means for the channel.
    /// </summary>
    public class FENVIVIAQueueClient
    {
        private readonly string _address;

        public FENVIVIAQueueClient(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentException("Queue address is missing");
            }
            _address = address;
        }

        /// <summary>
        /// Sends the message as UTF-8 text/xml and returns the reply body. The timeout, in
        /// milliseconds, comes from appSettings FENVIVIAQUEUE_TIMEOUT_MS when it is set.
        /// </summary>
        public string SendMessage(string message)
        {
            string procName = this.GetType().FullName;
            string callingMethod = "SendMessage";

            Logger.logDebug(procName, callingMethod, "Posting to [" + _address + "]");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_address);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";

            string timeout = ConfigurationManager.AppSettings["FENVIVIAQUEUE_TIMEOUT_MS"];
            if (!string.IsNullOrEmpty(timeout))
            {
                request.Timeout = Convert.ToInt32(timeout);
                request.ReadWriteTimeout = request.Timeout;
            }

            byte[] body = Encoding.UTF8.GetBytes(message);
            request.ContentLength = body.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(body, 0, body.Length);
            }

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string reply = reader.ReadToEnd();
                Logger.logDebug(procName, callingMethod, "Reply received, HTTP " + (int)response.StatusCode);
                return reply;
            }
        }
    }
}
