/*
 * Carries one beneficiary account of a customer as a data contract; each property is a string
 * DataMember, so a member absent from the message deserializes as null, and no value is parsed or
 * checked here.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.Entity
{
    // A beneficiary account of a customer, as the beneficiary management service answers it.
    [DataContract]
    public class CustomerAccountBeneficiary
    {
        [DataMember]
        public string RELATIONSHIP_NUM { get; set; }

        [DataMember]
        public string BENF_TYPE { get; set; }

        [DataMember]
        public string BENF_STATUS { get; set; }

        [DataMember]
        public string BENF_NAME { get; set; }

        [DataMember]
        public string BENF_ACCOUNT_NUMBER { get; set; }

        [DataMember]
        public string BENF_BANK { get; set; }

        [DataMember]
        public string BENF_CURRENCY { get; set; }
    }
}
