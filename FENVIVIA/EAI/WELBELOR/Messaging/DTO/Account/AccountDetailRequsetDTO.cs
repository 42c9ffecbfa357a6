/*
 * Carries the account number sent to ask for that account's detail record.
 */
using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountDetailRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
