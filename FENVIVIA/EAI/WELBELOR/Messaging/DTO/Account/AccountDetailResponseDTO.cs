/*
 * Wraps the detail reply so that the whole record travels as one AccountDetail member.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountDetailResponseDTO
    {
        [DataMember]
        public AccountExtendedDetail AccountDetail { get; set; }      
    }
}
