// Stand-in for OIS, the validation of a funds transfer or bill payment before it is posted (VALIDATE_TRANSFER): the
// amounts, the charges, the KD equivalent, the customer's CIF and market segment, from the aubois tables ACCOUNTS,
// CUSTOMERS, KWD_RATES, TRANSFER_CHARGES and BILLERS. Also the amount and account rules FNS and the bus stand-in share.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace ChannelProxy.StandIns
{
    public static partial class OisFnsStandIn
    {
        private const string MoneyUnknownAccount = "TRF0001";
        private const string MoneyInvalidAmount = "TRF0002";
        private const string MoneyInsufficientBalance = "TRF0003";
        private const string MoneyNotCustomersAccount = "TRF0004";
        private const string MoneyUnknownBiller = "TRF0005";
        private const string MoneyUnknownCurrency = "TRF0006";

        // Prices IntTransferAmount (in IntTransferCurrency, else the debit account's) from IntFromAccount to
        // IntToAccount, or to the account of the biller IntBillerID; refuses what the debit account cannot pay.
        static void VALIDATE_TRANSFER(XElement request, XElement reply)
        {
            Dictionary<string, string> from = MoneyAccount(field(request, "IntFromAccount"));
            if (field(request, "IntCIF") != "" && field(request, "IntCIF") != from["cif"])
                throw new BackEndError(MoneyNotCustomersAccount, "Account " + from["account_number"] + " is not customer " + field(request, "IntCIF") + "'s");
            string toAccount = field(request, "IntToAccount"), description = field(request, "IntDescription");
            if (field(request, "IntBillerID") != "")
            {
                Dictionary<string, string> biller = Db.Row("SELECT NAME, ACCOUNT_NUMBER FROM BILLERS WHERE BILLER_ID = @p0", field(request, "IntBillerID"));
                if (biller == null)
                    throw new BackEndError(MoneyUnknownBiller, "Unknown biller " + field(request, "IntBillerID"));
                toAccount = biller["account_number"];
                description = (biller["name"] + " " + field(request, "IntBillReference")).Trim();
            }
            Dictionary<string, string> to = MoneyAccount(toAccount);

            string currency = field(request, "IntTransferCurrency") == "" ? from["currency"] : field(request, "IntTransferCurrency");
            decimal amount = MoneyAmount(field(request, "IntTransferAmount"));
            decimal fromAmount = MoneyConvert(amount, currency, from["currency"]);
            Dictionary<string, string> charge = Db.Row("SELECT CHARGE_AMOUNT FROM TRANSFER_CHARGES WHERE MARKET_SEGMENT_CODE = @p0", from["market_segment_code"]);
            decimal charges = charge == null ? 0m : decimal.Parse(charge["charge_amount"], CultureInfo.InvariantCulture);
            decimal kdEquivalent = MoneyConvert(amount, currency, "KWD");
            if (decimal.Parse(from["available"], CultureInfo.InvariantCulture) < fromAmount + MoneyConvert(charges, "KWD", from["currency"]))
                throw new BackEndError(MoneyInsufficientBalance, "Insufficient balance in account " + from["account_number"]);

            reply.Add(new XElement("IntCIF", from["cif"]), new XElement("IntMarketSegmentCode", from["market_segment_code"]),
                new XElement("IntToAccount", to["account_number"]), new XElement("IntFromAmount", MoneyText(fromAmount)),
                new XElement("IntToAmount", MoneyText(MoneyConvert(amount, currency, to["currency"]))),
                new XElement("IntKDEquivalent", MoneyText(kdEquivalent)), new XElement("IntCharges", MoneyText(charges)),
                new XElement("IntTotalAmount", MoneyText(kdEquivalent + charges)),
                new XElement("IntTransferRate", (MoneyRate(from["currency"]) / MoneyRate(to["currency"])).ToString("0.0000000", CultureInfo.InvariantCulture)),
                new XElement("IntDescription", description));
        }

        // An account with its holder's market segment; available is the balance less the blocked amount.
        internal static Dictionary<string, string> MoneyAccount(string accountNumber)
        {
            Dictionary<string, string> account = Db.Row("SELECT a.ACCOUNT_NUMBER, a.CIF, a.CURRENCY, a.BALANCE - a.BLOCKED_AMOUNT AS AVAILABLE, "
                + "c.MARKET_SEGMENT_CODE FROM ACCOUNTS a JOIN CUSTOMERS c ON c.CIF = a.CIF WHERE a.ACCOUNT_NUMBER = @p0", accountNumber);
            if (account == null)
                throw new BackEndError(MoneyUnknownAccount, "Unknown account [" + accountNumber + "]");
            return account;
        }

        // An amount of the request: a number above zero (zero too when allowed).
        internal static decimal MoneyAmount(string text, bool zeroAllowed = false)
        {
            decimal amount;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount < 0 || (amount == 0 && !zeroAllowed))
                throw new BackEndError(MoneyInvalidAmount, "Invalid amount [" + text + "]");
            return amount;
        }

        // The amount in another currency, by the KD value of each, to the fils.
        internal static decimal MoneyConvert(decimal amount, string fromCurrency, string toCurrency)
        {
            return fromCurrency == toCurrency ? amount : decimal.Round(amount * MoneyRate(fromCurrency) / MoneyRate(toCurrency), 3);
        }

        private static decimal MoneyRate(string currency)
        {
            Dictionary<string, string> rate = Db.Row("SELECT KWD_RATE FROM KWD_RATES WHERE CURRENCY = @p0", currency);
            if (rate == null)
                throw new BackEndError(MoneyUnknownCurrency, "Unknown currency [" + currency + "]");
            return decimal.Parse(rate["kwd_rate"], CultureInfo.InvariantCulture);
        }

        internal static string MoneyText(decimal amount)
        {
            return amount.ToString("0.000", CultureInfo.InvariantCulture);
        }
    }
}
