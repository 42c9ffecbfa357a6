/*
 * Defines the request for a PP card balance lookup and the response that returns PPCardDetail rows
 * in one array. The request carries both a customer identifier and a card number. Each row holds
 * two independent sets of members, one PascalCase and one snake_case, and nothing here copies
 * values between them: a sender fills whichever set it uses and the other stays null. All values
 * are strings, so amounts, flags and dates pass through without parsing.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.Prepaid
{
    [DataContract]
    public class CardBalanceRequestDTO
    {
        [DataMember]
        public string CIFNumber { get; set; }
        /// <summary>
        /// The member name is the wire element name, so the sender must use card_no exactly,
        /// underscore included, for the value to bind.
        /// </summary>
        [DataMember]
        public string card_no { get; set; }
    }

    [DataContract]
    public class CardBalanceResponseDTO
    {
        /// <summary>
        /// With no XmlArrayItemAttribute here, XmlSerializer names each entry after the item type,
        /// PPCardDetail, unlike the statement responses, which rename their entries.
        /// </summary>
        [DataMember]
        public PPCardDetail[] PPCards { get; set; }
    }

    /// <summary>
    /// With no Order set, DataContractSerializer writes members alphabetically rather than in the
    /// grouped order shown, so the groups below exist only in the source.
    /// </summary>
    [DataContract]
    public class PPCardDetail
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
        /// Starts the snake_case set. Pairs such as CardStatus and card_status or CardLimit and
        /// card_limit are separate properties, so reading one returns nothing if only the other was
        /// set.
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

        /// <summary>
        /// Flags such as overlimit_flag, renewal_card_flag and past_due_flag are strings, not
        /// booleans, so nothing here restricts their values.
        /// </summary>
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
        /// Statement figures are strings. Any arithmetic between the opening, closing and
        /// outstanding balances must parse them first, and nothing here guarantees they are
        /// numeric.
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
