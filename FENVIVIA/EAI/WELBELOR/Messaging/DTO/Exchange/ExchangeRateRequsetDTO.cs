/*
 * Empty request contract; asking for exchange rates takes no parameters.
 */
using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Exchange
{
    [DataContract]
    public class ExchangeRateRequsetDTO
    {
    }
}
