/*
 * One statement row shared by the mini and full statement replies, holding date, balance, amount,
 * a description and an Arabic description as text.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class StatementTransaction
    {
        [DataMember]
        public string TranDate { get; set; }
        [DataMember]
        public string TranBalance { get; set; }
        [DataMember]
        public string TranAmount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ArabicDescription { get; set; }
    }
}
