/*
 * Carries the account number sent to ask for an account summary.
 */
using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountSummaryRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
