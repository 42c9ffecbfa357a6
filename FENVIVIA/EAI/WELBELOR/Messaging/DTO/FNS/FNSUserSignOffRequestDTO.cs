/*
 * Carries only the teller ID for an FNS sign-off request.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.FNS
{
    [DataContract]
    public class FNSUserSignOffRequestDTO
    {
        [DataMember]
        public string TellerID { get; set; }
    }
}
