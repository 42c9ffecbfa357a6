using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.BillPayment
{
    /// <summary>
    /// One envelope can hold a request, a response or both. Either one left null is omitted by
    /// XmlSerializer.
    /// </summary>
    [DataContract()]
    public class WELBELOR_MESSAGE
    {
        [XmlElement(ElementName = "REQUEST_MESSAGE")]
        [DataMember()]
        public REQUEST_MESSAGE requestMessage { get; set; }

        [XmlElement(ElementName = "RESPONSE_MESSAGE")]
        [DataMember()]
        public RESPONSE_MESSAGE responseMessage { get; set; }

    }

    /// <summary>
    /// This is the outermost wrapper, so the root element name comes from this class, while the
    /// child element is WELBELOR_MESSAGE.
    /// </summary>
    [DataContract()]
    public class MAIN_WELBELOR_MESSAGE
    {
        [XmlElement(ElementName = "WELBELOR_MESSAGE")]
        [DataMember()]
        public WELBELOR_MESSAGE welbelorMessage { get; set; }
    }
}
