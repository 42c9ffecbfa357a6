/*
 * Request with a number, an operator and a customer ID; the fields match UpdateMobileRequestDTO
 * one for one.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.CCSummary
{
    [DataContract]
    public class CCSummaryRequestDTO
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public string CustomerID { get; set; }
    }
}
