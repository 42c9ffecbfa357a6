/*
 * Asks to validate a transfer, naming the CIF, both accounts with their types and currencies, the
 * amount, the market segment code and a description. It has the account types and TransferType
 * that FundsTransferRequestDTO lacks, while that class has the amounts and charges this one leaves
 * out.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment
{
    [DataContract]
    public class ValidateFundsTransferRequestDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        [DataMember]
        public string FromAccount { get; set; }
        [DataMember]
        public string FromAcctType { get; set; }
        [DataMember]
        public string FromCurrency { get; set; }
        [DataMember]
        public string ToAccount { get; set; }
        [DataMember]
        public string ToAcctType { get; set; }
        [DataMember]
        public string ToCurrency { get; set; }
        [DataMember]
        public string TransferAmount { get; set; }
        [DataMember]
        public string MarketSegmentCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string TransferType { get; set; }
    }
}
