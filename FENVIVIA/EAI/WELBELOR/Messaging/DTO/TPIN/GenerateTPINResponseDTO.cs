using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    /// <summary>
    /// Carries no data; only the arrival of a reply signals success.
    /// </summary>
    [DataContract]
    public class GenerateTPINResponseDTO
    {
        //This WS response for generating tpin will return nothing
    }
}
