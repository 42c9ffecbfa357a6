using System.Runtime.Serialization;

namespace FENVIVIA.EAI.Entity.Limit
{
    // A customer's limit for one service, as the limit management service answers it.
    [DataContract]
    public class CustomerLimit
    {
        [DataMember]
        public string RELATIONSHIP_NUM { get; set; }

        [DataMember]
        public string MARKET_SEGMENT_CODE { get; set; }

        [DataMember]
        public string SERVICE_KEY { get; set; }

        [DataMember]
        public string LIMIT_AMOUNT { get; set; }

        [DataMember]
        public string USED_AMOUNT { get; set; }

        [DataMember]
        public string AVAILABLE_AMOUNT { get; set; }
    }
}
