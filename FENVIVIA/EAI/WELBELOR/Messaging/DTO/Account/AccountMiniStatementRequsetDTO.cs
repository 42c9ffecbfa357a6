/*
 * Carries the account number sent to ask for a mini statement.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountMiniStatementRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
