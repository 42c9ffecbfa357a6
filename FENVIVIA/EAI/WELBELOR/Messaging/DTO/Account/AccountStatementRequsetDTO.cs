/*
 * Asks for an account's statement over a date range; FromDate and ToDate are plain strings, so no
 * date format is checked here.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountStatementRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string FromDate { get; set; }
        [DataMember]
        public string ToDate { get; set; }
    }
}
