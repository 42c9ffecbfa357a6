// Stand-in for OIS, the account and customer inquiries: balance, mini statement, statement, summary, account detail
// and customer information, answered from the aubois tables ACCOUNTS, ACCOUNT_TRANSACTIONS and CUSTOMERS.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ChannelProxy.StandIns
{
    public static partial class OisFnsStandIn
    {
        private const string InquiryAccountNotFound = "OIS0002";
        private const string InquiryCustomerNotFound = "OIS0003";
        private const string InquiryInvalidDate = "OIS0004";

        // An account with its holder; available is the balance less the blocked amount.
        private const string InquiryAccountSelect =
            "SELECT a.ACCOUNT_NUMBER, a.CIF, a.ACCOUNT_TYPE, a.CURRENCY, a.BALANCE, a.BLOCKED_AMOUNT, a.BALANCE - a.BLOCKED_AMOUNT AS AVAILABLE, "
            + "a.STATUS, a.BRANCH, to_char(a.OPENING_DATE, 'DDMMYYYY') AS OPENING_DATE, a.IBAN, c.NAME_EN, c.NAME_AR, c.RETAIL_CORPORATE_FLAG, "
            + "c.MARKET_SEGMENT_CODE, c.MOBILE_NO, c.CIVIL_ID, c.EMAIL FROM ACCOUNTS a JOIN CUSTOMERS c ON c.CIF = a.CIF ";

        // Each transaction of the account with the balance after it: the stored balance less every later transaction.
        private const string InquiryTransactionSelect =
            "SELECT * FROM (SELECT t.ID, t.TRAN_DATE, to_char(t.TRAN_DATE, 'DDMMYYYY') AS DATE_TEXT, t.AMOUNT, t.DESCRIPTION, t.DESCRIPTION_AR, "
            + "a.BALANCE - COALESCE(SUM(t.AMOUNT) OVER (ORDER BY t.TRAN_DATE DESC, t.ID DESC ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING), 0) AS RUNNING_BALANCE "
            + "FROM ACCOUNT_TRANSACTIONS t JOIN ACCOUNTS a ON a.ACCOUNT_NUMBER = t.ACCOUNT_NUMBER WHERE t.ACCOUNT_NUMBER = @p0) s ";

        private static Dictionary<string, string> inquiryAccount(XElement request)
        {
            Dictionary<string, string> account = Db.Row(InquiryAccountSelect + "WHERE a.ACCOUNT_NUMBER = @p0", field(request, "IntAccountNumber"));
            if (account == null)
                throw new BackEndError(InquiryAccountNotFound, "Account " + field(request, "IntAccountNumber") + " not found");
            return account;
        }

        private static XElement inquiryTransactions(IEnumerable<Dictionary<string, string>> rows)
        {
            return new XElement("IntTransactions", rows.Select(t => new XElement("Transaction",
                new XElement("TranDate", t["date_text"]), new XElement("TranBalance", t["running_balance"]),
                new XElement("TranAmount", t["amount"]), new XElement("Description", t["description"]),
                new XElement("ArabicDescription", t["description_ar"]))));
        }

        private static System.DateTime inquiryDate(XElement request, string name)
        {
            System.DateTime date;
            if (!System.DateTime.TryParseExact(field(request, name), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                throw new BackEndError(InquiryInvalidDate, name + " [" + field(request, name) + "] is not a ddMMyyyy date");
            return date;
        }

        static void GET_ACCOUNT_BALANCE(XElement request, XElement reply)
        {
            Dictionary<string, string> account = inquiryAccount(request);
            reply.Add(new XElement("IntCustomerID", account["cif"]), new XElement("IntAccountNumber", account["account_number"]),
                new XElement("IntAccountType", account["account_type"]), new XElement("IntCurrencyMnemonics", account["currency"]),
                new XElement("IntAvailableBalance", account["available"]), new XElement("IntActualBalance", account["balance"]),
                new XElement("IntBlockedAmount", account["blocked_amount"]), new XElement("IntAccountName", account["name_en"]),
                new XElement("IntRetailCorporateFlag", account["retail_corporate_flag"]));
        }

        // The latest IntNoOfTransactions transactions, the latest first.
        static void GET_ACCOUNT_MINI_STMT(XElement request, XElement reply)
        {
            Dictionary<string, string> account = inquiryAccount(request);
            reply.Add(inquiryTransactions(Db.Rows(InquiryTransactionSelect + "ORDER BY TRAN_DATE DESC, ID DESC LIMIT @p1",
                account["account_number"], int.Parse(field(request, "IntNoOfTransactions")))));
        }

        // The transactions from IntFromDate to IntToDate (ddMMyyyy, both included), in date order.
        static void GET_ACCOUNT_STATEMENT(XElement request, XElement reply)
        {
            Dictionary<string, string> account = inquiryAccount(request);
            System.DateTime from = inquiryDate(request, "IntFromDate"), to = inquiryDate(request, "IntToDate");
            reply.Add(new XElement("IntAccountName", account["name_en"]), new XElement("IntArabicName", account["name_ar"]),
                new XElement("IntAccountTypeCode", account["account_type"]), new XElement("IntCurrency", account["currency"]),
                new XElement("IntAvailableBalance", account["available"]), new XElement("IntActualBalance", account["balance"]),
                inquiryTransactions(Db.Rows(InquiryTransactionSelect + "WHERE TRAN_DATE BETWEEN @p1 AND @p2 ORDER BY TRAN_DATE, ID", account["account_number"], from, to)));
        }

        // The accounts of the customer who holds IntAccountNumber.
        static void GET_ACCT_SUMMARY(XElement request, XElement reply)
        {
            Dictionary<string, string> holder = inquiryAccount(request);
            reply.Add(new XElement("IntCIFNumber", holder["cif"]), new XElement("IntCustomerName", holder["name_en"]),
                new XElement("IntMarketSegment", holder["market_segment_code"]),
                new XElement("IntAccounts", Db.Rows(InquiryAccountSelect + "WHERE a.CIF = @p0 ORDER BY a.ACCOUNT_NUMBER", holder["cif"]).Select(a => new XElement("Account",
                    new XElement("AccountNumber", a["account_number"]), new XElement("Name", a["name_en"]),
                    new XElement("AccountType", a["account_type"]), new XElement("Currency", a["currency"]),
                    new XElement("AccountStatus", a["status"]), new XElement("ActualBalance", a["balance"]),
                    new XElement("AvailableBalance", a["available"]), new XElement("BlockedAmount", a["blocked_amount"])))));
        }

        static void GET_ACCOUNT_DETAIL(XElement request, XElement reply)
        {
            Dictionary<string, string> account = inquiryAccount(request);
            reply.Add(new XElement("IntAccountDetail",
                new XElement("AccountNumber", account["account_number"]), new XElement("CIFNumber", account["cif"]),
                new XElement("HomeBranchName", account["branch"]), new XElement("AccountType", account["account_type"]),
                new XElement("Currency", account["currency"]), new XElement("AccountName", account["name_en"]),
                new XElement("AccountStatus", account["status"]), new XElement("MarketSegment", account["market_segment_code"]),
                new XElement("ActualBalance", account["balance"]), new XElement("AvailableBalance", account["available"]),
                new XElement("BlockedAmount", account["blocked_amount"]), new XElement("TelMobile", account["mobile_no"]),
                new XElement("EmailId", account["email"]), new XElement("CivilId", account["civil_id"]),
                new XElement("RetailCorporateFlag", account["retail_corporate_flag"]),
                new XElement("DateAccountOpened", account["opening_date"]), new XElement("IBAN", account["iban"])));
        }

        static void GET_CUSTOMER_INFORMATION(XElement request, XElement reply)
        {
            Dictionary<string, string> customer = Db.Row("SELECT CIF, NAME_EN, NAME_AR, MARKET_SEGMENT_CODE, MOBILE_NO, EMAIL, CIVIL_ID, "
                + "RETAIL_CORPORATE_FLAG FROM CUSTOMERS WHERE CIF = @p0", field(request, "IntCustomerID"));
            if (customer == null)
                throw new BackEndError(InquiryCustomerNotFound, "Customer " + field(request, "IntCustomerID") + " not found");
            reply.Add(new XElement("IntCustomerDetails",
                new XElement("CIFNumber", customer["cif"]), new XElement("CustomerNameEnglish", customer["name_en"]),
                new XElement("CustomerNameArabic", customer["name_ar"]), new XElement("MarketSegment", customer["market_segment_code"]),
                new XElement("TelMobile", customer["mobile_no"]), new XElement("EmailId", customer["email"]),
                new XElement("CivilId", customer["civil_id"]), new XElement("RetailCorporateFlag", customer["retail_corporate_flag"])));
        }
    }
}
