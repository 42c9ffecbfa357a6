/*
 * Empty data contract; the stop-card reply has no fields to carry.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard
{
    [DataContract]
    public class StopDebitCardResponseDTO
    {
    }
}
