/*
 * Carries the single account number sent to ask for an account's balance.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountBalanceRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
