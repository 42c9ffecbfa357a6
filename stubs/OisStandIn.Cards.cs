// Stand-in for OIS, the card inquiries: credit card summary, credit and prepaid card statements, debit card summary
// and stop, answered from CARDS, CARD_TRANSACTIONS and the views of stubs/db/aubois-cards.sql.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ChannelProxy.StandIns
{
    public static partial class OisFnsStandIn
    {
        private const string CardCustomerNotFound = "CRD0001", CardNotFound = "CRD0002", CardAlreadyStopped = "CRD0003";

        // GetCreditCardSummary: the customer's credit cards.
        private static void GET_CREDIT_CARD_SUMMARY(XElement request, XElement reply)
        {
            string cif = cardCustomer(field(request, "IntCIFNumber"));
            reply.Add(new XElement("IntCards", Db.Rows("SELECT * FROM CARD_DETAILS WHERE CIF = @p0 AND CARD_TYPE = 'CREDIT' ORDER BY CARD_NUMBER", cif)
                .Select(card => new XElement("CardDetail",
                    new XElement("CardNumber", card["card_number"]),
                    new XElement("CardType", card["product"]),
                    new XElement("CardName", card["holder_name"]),
                    new XElement("Currency", card["currency"]),
                    new XElement("CardLimit", card["credit_limit"]),
                    new XElement("AmountUtilized", card["balance"]),
                    new XElement("AvailableLimit", card["available"]),
                    new XElement("DueAmount", card["min_due"]),
                    new XElement("TransPendingAmount", card["pending"]),
                    new XElement("RePaymentDate", card["due_date"]),
                    new XElement("StatementDate", card["statement_date"])))));
        }

        // GetCCPreviousStatement: the latest statement of each credit and prepaid card of the customer (the channel
        // proxy keeps the requested one), card numbers masked.
        private static void GET_CC_PREVIOUS_STMT(XElement request, XElement reply)
        {
            string cif = cardCustomer(field(request, "IntCIFNumber"));
            cardOfCustomer(field(request, "IntCreditCardNumber"), cif);
            foreach (Dictionary<string, string> card in Db.Rows("SELECT d.*, u.NAME_EN FROM CARD_DETAILS d JOIN CUSTOMERS u ON u.CIF = d.CIF "
                + "WHERE d.CIF = @p0 AND d.CARD_TYPE IN ('CREDIT', 'PREPAID') ORDER BY d.CARD_NUMBER", cif))
            {
                reply.Add(new XElement("IntCreditCard",
                    new XElement("IntCardNumber", cardMask(card["card_number"])),
                    new XElement("IntCardType", card["product"]),
                    new XElement("IntCustomerName", card["name_en"]),
                    new XElement("IntAccountNumber", card["account_number"]),
                    new XElement("IntCardLimit", card["credit_limit"]),
                    new XElement("IntAvailableLimit", card["available"]),
                    new XElement("IntPreviousBalance", card["previous_balance"]),
                    new XElement("IntPaymentCredits", card["payment_credits"]),
                    new XElement("IntNewTransactions", card["new_transactions"]),
                    new XElement("IntFeeAndInterest", card["fee_and_interest"]),
                    new XElement("IntNewBalance", card["new_balance"]),
                    new XElement("IntStatementDate", card["statement_date"]),
                    new XElement("IntPaymentDueDate", card["due_date"]),
                    new XElement("IntMinimumDueAmount", card["min_due"]),
                    cardTransactions(card["card_number"], "STATEMENT_DATE = (SELECT MAX(STATEMENT_DATE) FROM CARD_TRANSACTIONS WHERE CARD_NUMBER = @p0)",
                        t => new[] { new XElement("FCAmount", t["amount"]), new XElement("KDAmount", t["billing_amount"]) })));
            }
        }

        // GetCCCurrentStatement: the card's transactions of the current period.
        private static void GET_CC_CURRENT_STMT(XElement request, XElement reply)
        {
            Dictionary<string, string> card = cardOfCustomer(field(request, "IntCreditCardNumber"), field(request, "IntCIF"));
            reply.Add(cardCurrentStatement(card), cardTransactions(card["card_number"], "STATEMENT_DATE IS NULL",
                t => new[] { new XElement("TranAmount", t["amount"]), new XElement("BillingAmount", t["billing_amount"]) }));
        }

        // GetPPCurrentStatement: the prepaid card's transactions from FromDate to ToDate (ddMMyyyy), else of the current period.
        private static void GET_PP_CURRENT_STMT(XElement request, XElement reply)
        {
            Dictionary<string, string> card = cardOfCustomer(field(request, "IntCreditCardNumber"), field(request, "IntCIF"));
            string from = field(request, "IntFromDate"), to = field(request, "IntToDate");
            bool period = from != "" && to != "";
            reply.Add(cardCurrentStatement(card), cardTransactions(card["card_number"],
                period ? "TRAN_DATE BETWEEN TO_DATE(@p1, 'DDMMYYYY') AND TO_DATE(@p2, 'DDMMYYYY')" : "STATEMENT_DATE IS NULL",
                t => new[] { new XElement("TranAmount", t["amount"]), new XElement("BillingAmount", t["billing_amount"]),
                    new XElement("BillingDate", t["post_date"]) }, period ? new object[] { from, to } : new object[0]));
        }

        // GetDebitCardSummary: the customer's debit cards.
        private static void GET_DEBIT_CARD_SUMMARY(XElement request, XElement reply)
        {
            string cif = cardCustomer(field(request, "IntCIFNumber"));
            reply.Add(new XElement("IntCards", Db.Rows("SELECT CARD_NUMBER, STATUS, ACCOUNT_NUMBER FROM CARDS WHERE CIF = @p0 AND CARD_TYPE = 'DEBIT' ORDER BY CARD_NUMBER", cif)
                .Select(card => new XElement("CardDetail",
                    new XElement("CardNumber", card["card_number"]),
                    new XElement("CardStatus", card["status"]),
                    new XElement("AccountNumber", card["account_number"])))));
        }

        // StopDebitCard: marks the debit card of the account stopped, once.
        private static void STOP_DEBIT_CARD(XElement request, XElement reply)
        {
            string number = field(request, "IntCardNumber"), account = field(request, "IntAccountNumber");
            if (Db.Execute("UPDATE CARDS SET STATUS = 'STOPPED' WHERE CARD_NUMBER = @p0 AND ACCOUNT_NUMBER = @p1 AND CARD_TYPE = 'DEBIT' AND STATUS <> 'STOPPED'", number, account))
                return;
            if (Db.Row("SELECT 1 FROM CARDS WHERE CARD_NUMBER = @p0 AND ACCOUNT_NUMBER = @p1 AND CARD_TYPE = 'DEBIT'", number, account) == null)
                throw new BackEndError(CardNotFound, "Debit card not found on account " + account);
            throw new BackEndError(CardAlreadyStopped, "Debit card already stopped");
        }

        private static string cardCustomer(string cif)
        {
            if (Db.Row("SELECT 1 FROM CUSTOMERS WHERE CIF = @p0", cif) == null)
                throw new BackEndError(CardCustomerNotFound, "Customer " + cif + " not found");
            return cif;
        }

        // The customer's credit or prepaid card.
        private static Dictionary<string, string> cardOfCustomer(string number, string cif)
        {
            Dictionary<string, string> card = Db.Row("SELECT * FROM CARD_DETAILS WHERE CARD_NUMBER = @p0 AND CIF = @p1 AND CARD_TYPE IN ('CREDIT', 'PREPAID')", number, cif);
            if (card == null)
                throw new BackEndError(CardNotFound, "Card not found for customer " + cif);
            return card;
        }

        // First four digits, eight X, the four digits from the thirteenth.
        private static string cardMask(string number)
        {
            return number.Substring(0, 4) + "XXXXXXXX" + number.Substring(12, 4);
        }

        private static XElement[] cardCurrentStatement(Dictionary<string, string> card)
        {
            return new[]
            {
                new XElement("IntNameOnCard", card["holder_name"]),
                new XElement("IntCardNumber", cardMask(card["card_number"])),
                new XElement("IntAccountNumber", card["account_number"]),
                new XElement("IntCardLimit", card["credit_limit"]),
                new XElement("IntTransPendingAmount", card["pending"]),
                new XElement("IntAvailableLimit", card["available"]),
                new XElement("IntCardStatus", card["status"])
            };
        }

        // IntTransactions: a Transaction (TranDate, TranDescription, Currency, then the amounts) for each transaction of
        // the card (@p0) that meets the condition (further values @p1, ...).
        private static XElement cardTransactions(string number, string condition, Func<Dictionary<string, string>, XElement[]> amounts, params object[] values)
        {
            return new XElement("IntTransactions", Db.Rows("SELECT TO_CHAR(TRAN_DATE, 'DD/MM/YYYY') AS TRAN_DATE, TO_CHAR(POST_DATE, 'DD/MM/YYYY') AS POST_DATE, DESCRIPTION, CURRENCY, AMOUNT, BILLING_AMOUNT "
                + "FROM CARD_TRANSACTIONS WHERE CARD_NUMBER = @p0 AND " + condition + " ORDER BY CARD_TRANSACTIONS.TRAN_DATE, ID", new object[] { number }.Concat(values).ToArray())
                .Select(t => new XElement("Transaction", new XElement("TranDate", t["tran_date"]), new XElement("TranDescription", t["description"]),
                    new XElement("Currency", t["currency"]), amounts(t))));
        }
    }
}
