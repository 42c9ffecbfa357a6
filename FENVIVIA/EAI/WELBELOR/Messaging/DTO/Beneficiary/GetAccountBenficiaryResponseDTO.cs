/*
 * Returns the customer's beneficiaries as a CustomerAccountBeneficiary array, whose entries
 * XmlSerializer writes as Beneficiary elements.
 */
using FENVIVIA.EAI.Entity;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Beneficiary
{
    [DataContract]
    public class GetAccountBenficiaryResponseDTO
    {
        [DataMember]
        [XmlArrayItem(ElementName = "Beneficiary")]
        public CustomerAccountBeneficiary[] Beneficiaries { get; set; }
    }
}
