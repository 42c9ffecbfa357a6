using System.Runtime.Serialization;

namespace FENVIVIA.EAI.Entity
{
    /// <summary>
    /// Header of every call to the FENVIVIA back-end services (OTP, TPIN, limits, beneficiaries).
    /// The caller fills the channel fields; the service answers in error.
    /// </summary>
    [DataContract]
    public class Header
    {
        [DataMember]
        public string ChannelID { get; set; }

        [DataMember]
        public string ReferenceID { get; set; }

        [DataMember]
        public string TimeStamp { get; set; }

        [DataMember]
        public Error error { get; set; }

        public Header()
        {
            error = new Error();
        }
    }
}
