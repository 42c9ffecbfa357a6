/*
 * Carries the customer ID whose account beneficiaries are requested by this request.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Beneficiary
{
    [DataContract]
    public class GetAccountBenficiaryRequestDTO
    {
        [DataMember]
        public string CustomerID { get; set; }        
    }
}
