/*
 * Returns the mini statement as an array of StatementTransaction, the same row type the full
 * statement reply uses.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountMiniStatementResponseDTO
    {
            [DataMember]
        [XmlArrayItem(ElementName="Transaction")]
        public StatementTransaction [] Transactions { get; set; }
    }
}
