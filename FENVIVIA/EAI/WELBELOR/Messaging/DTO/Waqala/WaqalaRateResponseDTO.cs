/*
 * Returns Waqala rates for a currency as an array of WaqalaRate rows, each written as a WaqalaRate
 * element under XmlSerializer.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Waqala
{
    [DataContract]
    public class WaqalaRateResponseDTO
    {
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        [XmlArrayItem(ElementName = "WaqalaRate")]
        public WaqalaRate[] WaqalaRates { get; set; }
    }

    /// <summary>
    /// One row giving a duration, month and date with six rate columns, Rate1 to Rate6, kept as
    /// strings; this class does not set what each column holds.
    /// </summary>
    [DataContract]
    public class WaqalaRate
    {
        [DataMember]
        public string Duration { get; set; }
        [DataMember]
        public string Month { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Rate1 { get; set; }
        [DataMember]
        public string Rate2 { get; set; }
        [DataMember]
        public string Rate3 { get; set; }
        [DataMember]
        public string Rate4 { get; set; }
        [DataMember]
        public string Rate5 { get; set; }
        [DataMember]
        public string Rate6 { get; set; }
    }
}
