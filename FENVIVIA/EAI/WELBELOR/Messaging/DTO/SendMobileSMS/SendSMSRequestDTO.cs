/*
 * Asks to send an SMS to a mobile number through the given operator, with the message text and its
 * language.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS
{
    [DataContract]
    public class SendSMSRequestDTO
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public string SMSLang { get; set; }
        [DataMember]
        public string SMSText { get; set; }      
    }
}
