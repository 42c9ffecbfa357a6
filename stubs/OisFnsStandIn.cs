// Stand-in for OIS and FNS, the bank's back office and its funds host: the HTTP endpoints that the channel proxy's
// queue client posts to (<prefix>ois/ and <prefix>fns/). A request is <Request ServiceCode=".." MessageID="..">
// with Int* elements; the answer is <Response><Code/><Desc/> with Int* elements, computed from the aubois data.
// Each service code is answered by the method of the same name (partial files OisStandIn.*.cs, FnsStandIn.cs).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ChannelProxy.StandIns
{
    // A refusal: the reply's Code and Desc.
    public class BackEndError : Exception
    {
        public BackEndError(string code, string description) : base(description)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }

    public static partial class OisFnsStandIn
    {
        public const string OK = "00000";

        public static void Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("OIS and FNS listening on " + prefix + "ois/ and " + prefix + "fns/");
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        private static void answer(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            byte[] reply = Encoding.UTF8.GetBytes(Answer(body).ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        // The reply to one request: the service code's method fills it, or its BackEndError becomes Code and Desc.
        public static XElement Answer(string requestXml)
        {
            XElement request = XElement.Parse(requestXml);
            string serviceCode = (string)request.Attribute("ServiceCode") ?? "";
            XElement code = new XElement("Code", OK), desc = new XElement("Desc", "OK");
            XElement reply = new XElement("Response", code, desc);
            MethodInfo handler = typeof(OisFnsStandIn).GetMethod(serviceCode, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                if (handler == null)
                    throw new BackEndError("90001", "Unknown service code " + serviceCode);
                handler.Invoke(null, new object[] { request, reply });
            }
            catch (Exception ex)
            {
                BackEndError error = (ex is TargetInvocationException ? ex.InnerException : ex) as BackEndError;
                reply = new XElement("Response", new XElement("Code", error == null ? "99999" : error.Code),
                    new XElement("Desc", error == null ? ex.GetBaseException().Message : error.Message));
            }
            return reply;
        }

        // The request's field, "" when it is absent.
        private static string field(XElement request, string name)
        {
            XElement element = request.Element(name);
            return element == null ? "" : element.Value;
        }
    }
}
