/*
 * Holds one account's balance reply as flat text fields; the [DataContract] and [DataMember]
 * attributes let a data contract serializer read and write every property by name. Amounts, limits
 * and dates are all strings, so nothing here checks their format, and a consumer that does
 * arithmetic must parse them and cope with null or empty values.
 */
using System.Runtime.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class AccountBalanceResponseDTO
    {
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string AccountLanguage { get; set; }
        [DataMember]
        public string CurrencyMnemonics { get; set; }
        /// <summary>
        /// Kept apart from ActualBalance as separate text; this class neither computes nor enforces
        /// any relation between the two.
        /// </summary>
        [DataMember]
        public string AvailableBalance { get; set; }     
        [DataMember]
        public string ActualBalance { get; set; }
        [DataMember]
        public string OverDraftLimit { get; set; }
        [DataMember]
        public string LimitExpiryDate { get; set; }

        [DataMember]
        public string AccountTypeInterestCategory { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string AccruedInterest { get; set; }
        [DataMember]
        public string UnclearedCheques { get; set; }
        [DataMember]
        public string BlockedAmount { get; set; }
        [DataMember]
        public string OverDraftInterest { get; set; }
        [DataMember]
        public string RetailCorporateFlag { get; set; } 

        [DataMember]
        public string AccountTypeDescription { get; set; }
        [DataMember]
        public string MaturityDate { get; set; }
  



    }
}
