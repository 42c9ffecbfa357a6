/*
 * Carries the account number sent to ask for its standing orders.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class StandingOrderSummaryRequsetDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
