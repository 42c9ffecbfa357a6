namespace FENVIVIA.EAI.WELBELOR.Entity.CustomerProduct.Cards {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class CreditCardExtendedDetails {
        
        private string card_noField;
        
        private string card_currencyField;
        
        private string card_limitField;
        
        private string available_creditField;
        
        private string min_paymentField;
        
        private string due_dateField;
        
        private string cash_limitField;
        
        private string available_cashField;
        
        private string unbilled_amountField;
        
        private string expiry_dateField;
        
        private string past_due_flagField;
        
        private string past_due_amountField;
        
        private string outstanding_balanceField;
        
        private string card_issuerField;
        
        private string overdraw_flagField;
        
        private string overdraw_amountField;
        
        private string product_typeField;
        
        private string direct_debit_flagField;
        
        private string direct_debit_accountField;
        
        private string direct_debit_percentageField;
        
        private string credit_shield_flagField;
        
        private string credit_shield_percentageField;
        
        private string renewal_card_flagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string card_no {
            get {
                return this.card_noField;
            }
            set {
                this.card_noField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string card_currency {
            get {
                return this.card_currencyField;
            }
            set {
                this.card_currencyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string card_limit {
            get {
                return this.card_limitField;
            }
            set {
                this.card_limitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string available_credit {
            get {
                return this.available_creditField;
            }
            set {
                this.available_creditField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string min_payment {
            get {
                return this.min_paymentField;
            }
            set {
                this.min_paymentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string due_date {
            get {
                return this.due_dateField;
            }
            set {
                this.due_dateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cash_limit {
            get {
                return this.cash_limitField;
            }
            set {
                this.cash_limitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string available_cash {
            get {
                return this.available_cashField;
            }
            set {
                this.available_cashField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string unbilled_amount {
            get {
                return this.unbilled_amountField;
            }
            set {
                this.unbilled_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string expiry_date {
            get {
                return this.expiry_dateField;
            }
            set {
                this.expiry_dateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string past_due_flag {
            get {
                return this.past_due_flagField;
            }
            set {
                this.past_due_flagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string past_due_amount {
            get {
                return this.past_due_amountField;
            }
            set {
                this.past_due_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string outstanding_balance {
            get {
                return this.outstanding_balanceField;
            }
            set {
                this.outstanding_balanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string card_issuer {
            get {
                return this.card_issuerField;
            }
            set {
                this.card_issuerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string overdraw_flag {
            get {
                return this.overdraw_flagField;
            }
            set {
                this.overdraw_flagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string overdraw_amount {
            get {
                return this.overdraw_amountField;
            }
            set {
                this.overdraw_amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string product_type {
            get {
                return this.product_typeField;
            }
            set {
                this.product_typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string direct_debit_flag {
            get {
                return this.direct_debit_flagField;
            }
            set {
                this.direct_debit_flagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string direct_debit_account {
            get {
                return this.direct_debit_accountField;
            }
            set {
                this.direct_debit_accountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string direct_debit_percentage {
            get {
                return this.direct_debit_percentageField;
            }
            set {
                this.direct_debit_percentageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string credit_shield_flag {
            get {
                return this.credit_shield_flagField;
            }
            set {
                this.credit_shield_flagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string credit_shield_percentage {
            get {
                return this.credit_shield_percentageField;
            }
            set {
                this.credit_shield_percentageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string renewal_card_flag {
            get {
                return this.renewal_card_flagField;
            }
            set {
                this.renewal_card_flagField = value;
            }
        }
    }
}
