/*
 * Asks for Waqala rates for one product type and currency, both passed as strings.
 */
using FENVIVIA.EAI.Entity;
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Waqala
{
    [DataContract]
    public class WaqalaRateRequestDTO
    {
        [DataMember]
        public string ProductType { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}
