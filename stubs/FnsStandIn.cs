// Stand-in for FNS, the bank's funds host: user sign-on and sign-off (aubois FNS_USERS, FNS_SIGN_ONS), waqala rates
// per product and FNS currency code (WAQALA_RATES) and the posting of a transfer or utility bill payment (ACCOUNTS,
// ACCOUNT_TRANSACTIONS).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ChannelProxy.StandIns
{
    public static partial class OisFnsStandIn
    {
        private const string FnsSignOnRefused = "FNS0001";
        private const string FnsNotSignedOn = "FNS0002";
        private const string FnsNoWaqalaRates = "FNS0003";
        private const string FnsSameAccount = "FNS0004";

        static void FNS_USER_SIGN_ON(XElement request, XElement reply)
        {
            string teller = field(request, "IntTellerID");
            if (Db.Row("SELECT TELLER_ID FROM FNS_USERS WHERE TELLER_ID = @p0 AND PASSWORD = @p1", teller, field(request, "IntTellerPassword")) == null)
                throw new BackEndError(FnsSignOnRefused, "Wrong teller ID or password");
            Db.Execute("INSERT INTO FNS_SIGN_ONS (TELLER_ID, BRANCH, TERMINAL, LANGUAGE) VALUES (@p0, @p1, @p2, @p3) ON CONFLICT (TELLER_ID) DO UPDATE "
                + "SET BRANCH = EXCLUDED.BRANCH, TERMINAL = EXCLUDED.TERMINAL, LANGUAGE = EXCLUDED.LANGUAGE, SIGNED_ON = LOCALTIMESTAMP",
                teller, field(request, "IntBranch"), field(request, "IntTerminal"), field(request, "IntLanguage"));
        }

        static void FNS_USER_SIGN_OFF(XElement request, XElement reply)
        {
            if (!Db.Execute("DELETE FROM FNS_SIGN_ONS WHERE TELLER_ID = @p0", field(request, "IntTellerID")))
                throw new BackEndError(FnsNotSignedOn, "Teller [" + field(request, "IntTellerID") + "] is not signed on");
        }

        // The rates of IntProductType in IntCurrencyCode (01 KWD, 02 GBP, 03 USD, 30 EUR), one WaqalaRate a duration.
        static void GET_WAQALA_RATES(XElement request, XElement reply)
        {
            List<Dictionary<string, string>> rates = Db.Rows("SELECT DURATION, RATE_MONTH, to_char(RATE_DATE, 'DDMMYYYY') AS RATE_DATE, RATE1, RATE2, RATE3, RATE4, RATE5, RATE6 "
                + "FROM WAQALA_RATES WHERE PRODUCT_TYPE = @p0 AND CURRENCY_CODE = @p1 ORDER BY split_part(DURATION, ' ', 1)::int",
                field(request, "IntProductType"), field(request, "IntCurrencyCode"));
            if (rates.Count == 0)
                throw new BackEndError(FnsNoWaqalaRates, "No waqala rates for product [" + field(request, "IntProductType") + "] currency [" + field(request, "IntCurrencyCode") + "]");
            reply.Add(new XElement("IntWaqalaRates", rates.Select(r => new XElement("WaqalaRate",
                new XElement("Duration", r["duration"]), new XElement("Month", r["rate_month"]), new XElement("Date", r["rate_date"]),
                new XElement("Rate1", r["rate1"]), new XElement("Rate2", r["rate2"]), new XElement("Rate3", r["rate3"]),
                new XElement("Rate4", r["rate4"]), new XElement("Rate5", r["rate5"]), new XElement("Rate6", r["rate6"])))));
        }

        // Posts IntTransferAmount (in IntTransferCurrency, else the debit account's) plus IntCharges (KWD) from
        // IntFromAccount to IntToAccount, both balances and a transaction on each, when the debit account holds it.
        static void TRANSFER_PAYMENT(XElement request, XElement reply)
        {
            Dictionary<string, string> from = MoneyAccount(field(request, "IntFromAccount"));
            Dictionary<string, string> to = MoneyAccount(field(request, "IntToAccount"));
            if (from["account_number"] == to["account_number"])
                throw new BackEndError(FnsSameAccount, "The debit and credit accounts are the same");
            string currency = field(request, "IntTransferCurrency") == "" ? from["currency"] : field(request, "IntTransferCurrency");
            decimal amount = MoneyAmount(field(request, "IntTransferAmount"));
            decimal charges = field(request, "IntCharges") == "" ? 0m : MoneyAmount(field(request, "IntCharges"), true);
            decimal fromAmount = MoneyConvert(amount, currency, from["currency"]);
            decimal debit = fromAmount + MoneyConvert(charges, "KWD", from["currency"]);
            decimal credit = MoneyConvert(amount, currency, to["currency"]);
            string description = field(request, "IntDescription") == "" ? "TRANSFER" : field(request, "IntDescription");

            // One statement: the debit only when the account holds it, the credit and the transactions only after it.
            Dictionary<string, string> posted = Db.Row(
                "WITH debit AS (UPDATE ACCOUNTS SET BALANCE = BALANCE - @p2 WHERE ACCOUNT_NUMBER = @p0 AND BALANCE - BLOCKED_AMOUNT >= @p2 RETURNING BALANCE), "
                + "credit AS (UPDATE ACCOUNTS SET BALANCE = BALANCE + @p3 WHERE ACCOUNT_NUMBER = @p1 AND EXISTS (SELECT 1 FROM debit) RETURNING ACCOUNT_NUMBER), "
                + "posted AS (INSERT INTO ACCOUNT_TRANSACTIONS (ACCOUNT_NUMBER, TRAN_DATE, AMOUNT, DESCRIPTION) "
                + "SELECT @p0, CURRENT_DATE, -@p2, @p4 FROM debit UNION ALL SELECT @p1, CURRENT_DATE, @p3, @p4 FROM credit) "
                + "SELECT BALANCE FROM debit",
                from["account_number"], to["account_number"], debit, credit, description);
            if (posted == null)
                throw new BackEndError(MoneyInsufficientBalance, "Insufficient balance in account " + from["account_number"]);

            reply.Add(new XElement("IntCIF", from["cif"]), new XElement("IntMarketSegmentCode", from["market_segment_code"]),
                new XElement("IntFromAmount", MoneyText(fromAmount)), new XElement("IntToAmount", MoneyText(credit)),
                new XElement("IntCharges", MoneyText(charges)), new XElement("IntAccountBalance", posted["balance"]));
        }
    }
}
