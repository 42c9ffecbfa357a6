/*
 * Reply carrying only an SMSStatus string for the send request.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS
{
    public class SendSMSResponseDTO
    {
        [DataMember]
        public string SMSStatus { get; set; }
    }
}
