/*
 * Reply carrying only a Status string for the mobile update.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileUpdate
{
    public class UpdateMobileResponseDTO
    {
        [DataMember]
        public string Status { get; set; }
    }
}
