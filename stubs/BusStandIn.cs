// Stand-in for the WELBELOR message bus (the ASMX DataService behind AUBSMSService.DataServiceSoap): it takes a
// WELBELOR_MESSAGE and answers in the response classes of the same namespace. Each request kind is answered by the
// method named as its request element (CUST_UPDATE_DET_RQ, SEND_SMS_RQ, CC_SUMMARY_RQ, BILL_PAYMENT_RQ; partial files
// BusStandIn.*.cs), which returns the whole response message.
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService;

namespace ChannelProxy.StandIns
{
    public partial class BusStandIn : DataServiceSoap
    {
        public string ProcessRequestString(string requestString)
        {
            XElement message = XElement.Parse(requestString);
            XElement request = message.Descendants().FirstOrDefault(e => e.Name.LocalName.EndsWith("_RQ"));
            MethodInfo handler = request == null ? null : GetType().GetMethod(request.Name.LocalName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (handler == null)
                throw new FaultException("Unknown WELBELOR request");
            return (string)handler.Invoke(this, new object[] { requestString });
        }

        private static T read<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        private static string write(object message)
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new XmlSerializer(message.GetType()).Serialize(writer, message);
            return xml.ToString();
        }
    }
}
