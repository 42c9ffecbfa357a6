/*
 * Reply carrying only a Status string for the CCSummary request.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.CCSummary
{
    public class CCSummaryResponseDTO
    {
        [DataMember]
        public string Status { get; set; }
    }
}
