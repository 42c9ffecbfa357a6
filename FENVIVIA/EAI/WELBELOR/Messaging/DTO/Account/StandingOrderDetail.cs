/*
 * Holds one standing order's details as plain strings, with DataContractSerializer member names
 * equal to the property names and no parsing of amounts or dates.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class StandingOrderDetail
    {

        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string ToAccount { get; set; }
        [DataMember]
        public string NextPaymentDate { get; set; }
        /// <summary>
        /// InitialAmount, TransferAmount and LastAmount are separate strings. No total or schedule
        /// is computed from them or from PaymentFrequency.
        /// </summary>
        [DataMember]
        public string InitialAmount { get; set; }
        [DataMember]
        public string TransferAmount { get; set; }
        [DataMember]
        public string LastAmount { get; set; }
        [DataMember]
        public string PaymentFrequency { get; set; }
        [DataMember]
        public string OrderDate { get; set; }
        [DataMember]
        public string EndDate { get; set; }
        [DataMember]
        public string FromComment { get; set; }
        [DataMember]
        public string ToComment { get; set; }
    }
}
