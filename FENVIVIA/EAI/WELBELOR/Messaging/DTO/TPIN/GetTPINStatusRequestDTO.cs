/*
 * Asks for TPIN status by account number, in an empty contract namespace.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    [DataContract(Namespace="")]
    public class GetTPINStatusRequestDTO
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}
