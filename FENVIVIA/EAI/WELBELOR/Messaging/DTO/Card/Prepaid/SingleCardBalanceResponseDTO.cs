/*
 * Describes the balance response for one PP card as a single flat object rather than an array. Its
 * members are the same as those of PPCardDetail in the same namespace, but they are declared again
 * rather than inherited or shared, so the two shapes stay alike only if both are edited together.
 * As in PPCardDetail, the PascalCase and snake_case members hold separate values and nothing here
 * maps one onto the other.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.Prepaid
{
    /// <summary>
    /// With no Name on the contract, the class name becomes the root element name on the wire, so
    /// renaming the class changes what clients receive.
    /// </summary>
    [DataContract]
    public class SingleCardBalanceResponseDTO
    {
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string CardType { get; set; }
        [DataMember]
        public string DebitAccount { get; set; }
        [DataMember]
        public string CardName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CardLimit { get; set; }
        [DataMember]
        public string AmountUtilized { get; set; }
        [DataMember]
        public string AvailableLimit { get; set; }
        [DataMember]
        public string DueAmount { get; set; }
        [DataMember]
        public string TransPendingAmount { get; set; }
        [DataMember]
        public string PastDueAmount { get; set; }
        [DataMember]
        public string NoofPastDues { get; set; }
        [DataMember]
        public string RePaymentDate { get; set; }
        [DataMember]
        public string StatementDate { get; set; }
        [DataMember]
        public string CardStatus { get; set; }

        /// <summary>
        /// From here on the members use snake_case, and DataContractSerializer writes them under
        /// exactly these names. A sender producing PascalCase names fills the members above, not
        /// these.
        /// </summary>
        [DataMember]
        public string cif_id { get; set; }
        [DataMember]
        public string card_no { get; set; }
        [DataMember]
        public string card_brand { get; set; }
        [DataMember]
        public string card_currency { get; set; }
        [DataMember]
        public string card_name { get; set; }
        [DataMember]
        public string card_limit { get; set; }
        [DataMember]
        public string available_credit { get; set; }
        [DataMember]
        public string cash_limit { get; set; }
        [DataMember]
        public string available_cash { get; set; }
        [DataMember]
        public string outstanding_balance { get; set; }
        [DataMember]
        public string expiry_date { get; set; }
        [DataMember]
        public string new_expiry_date { get; set; }

        [DataMember]
        public string overlimit_flag { get; set; }
        [DataMember]
        public string overlimit_amount { get; set; }
        [DataMember]
        public string renewal_card_flag { get; set; }
        [DataMember]
        public string min_payment { get; set; }
        [DataMember]
        public string due_date { get; set; }
        [DataMember]
        public string card_logo_description { get; set; }
        [DataMember]
        public string shadow_credit { get; set; }
        [DataMember]
        public string shadow_debit { get; set; }
        [DataMember]
        public string unbilled_amount { get; set; }
        [DataMember]
        public string past_due_flag { get; set; }
        [DataMember]
        public string past_due_amount { get; set; }
        [DataMember]
        public string card_status { get; set; }
        [DataMember]
        public string card_block_code { get; set; }
        [DataMember]
        public string account_block_code1 { get; set; }
        [DataMember]
        public string account_block_code2 { get; set; }

        /// <summary>
        /// Statement values arrive as strings, so comparing or adding them needs parsing, and an
        /// empty or non-numeric string would make that parse fail.
        /// </summary>
        [DataMember]
        public string statement_date { get; set; }
        [DataMember]
        public string statement_opening_balance { get; set; }
        [DataMember]
        public string statement_closing_balance { get; set; }
        [DataMember]
        public string statement_outstanding_balance { get; set; }
        [DataMember]
        public string statement_due { get; set; }

        [DataMember]
        public string card_account_no { get; set; }
        [DataMember]
        public string card_account_limit { get; set; }
        [DataMember]
        public string card_account_available_credit { get; set; }

        /// <summary>
        /// Last payment and last purchase dates and amounts are separate strings, so a date can be
        /// present without its amount; nothing here ties them together.
        /// </summary>
        [DataMember]
        public string last_payment_date { get; set; }
        [DataMember]
        public string last_payment_amount { get; set; }
        [DataMember]
        public string last_purchase_date { get; set; }
        [DataMember]
        public string last_purchase_amount { get; set; }
    }
}
