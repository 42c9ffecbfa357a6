/*
 * Sign-on request for a teller, carrying the teller ID and password along with the language,
 * branch and terminal it signs on from.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.FNS
{
    [DataContract]
    public class FNSUserSignOnRequestDTO
    {
        [DataMember]
        public string TellerID { get; set; }
        [DataMember]
        public string TellerPassword { get; set; }
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public string Branch { get; set; }
        [DataMember]
        public string Terminal { get; set; }

    }
}
