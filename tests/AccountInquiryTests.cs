/*
 * Each test gets a fresh ChannelHeader from ServiceFixture and calls one inquiry on the shared
 * service client. It then checks the header's error code and the response fields. Expected values
 * either come straight from the AUBOIS tables through TestDb.Value, cast to text so they compare
 * as the strings the DTOs carry, or are literals that hold only while the seeded rows stay as they
 * are. The last test covers unknown accounts and customers, where the service still returns
 * response objects with empty fields.
 */
using System;
using System.Configuration;
using System.Linq;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using Xunit;

namespace ChannelProxy.Tests
{
    // The account and customer inquiries through the service, against what the OIS stand-in reads from aubois.
    [Collection("Service")]
    public class AccountInquiryTests
    {
        /// <summary>
        /// The header error code every successful call is expected to carry.
        /// </summary>
        private const string OK = "0000";
        /// <summary>
        /// Taken from the collection fixture; xUnit runs the tests of one collection one after
        /// another, so they never call this client at the same time.
        /// </summary>
        private readonly IChannelProxyService client;

        public AccountInquiryTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }


        /// <summary>
        /// Shared by the two statement tests: it builds a new header and returns it through out, so
        /// the caller can check its error code. from and to are sent as given, already formatted
        /// ddMMyyyy, or null to leave the range to the service.
        /// </summary>
        private AccountStatementResponseDTO statement(string account, string from, string to, out ChannelHeader header)
        {
            header = ServiceFixture.NewHeader();
            AccountStatementResponseDTO response;
            client.GetAccountStatement(ref header, new AccountStatementRequsetDTO { AccountNumber = account, FromDate = from, ToDate = to }, out response);
            return response;
        }

        [Fact]
        public void GetAccountBalance_AvailableIsBalanceLessBlocked()
        {
            // Both expected values are read as text so they compare as strings with the response.
            // The available balance is the balance less the blocked amount: a balance of 500.000
            // with 120.000 blocked would be expected as "380.000".
            string balance = TestDb.Value("AUBOIS", "SELECT BALANCE::text AS V FROM ACCOUNTS WHERE ACCOUNT_NUMBER = @p0", "1001002001");
            string available = TestDb.Value("AUBOIS", "SELECT (BALANCE - BLOCKED_AMOUNT)::text AS V FROM ACCOUNTS WHERE ACCOUNT_NUMBER = @p0", "1001002001");
            ChannelHeader header = ServiceFixture.NewHeader();
            AccountBalanceResponseDTO response;
            client.GetAccountBalance(ref header, new AccountBalanceRequsetDTO { AccountNumber = "1001002001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(balance, response.ActualBalance);
            Assert.Equal(available, response.AvailableBalance);
            // C1002 is the holder of 1001002001 in the seeded data.
            Assert.Equal("C1002", response.CustomerID);
        }

        [Fact]
        public void GetAccountMiniStmt_LatestTransactionsFirst()
        {
            // The newest TRAN_DATE of the account, formatted as the service formats dates, so that
            // the first line of the mini statement can be checked as the latest one.
            string balance = TestDb.Value("AUBOIS", "SELECT BALANCE::text AS V FROM ACCOUNTS WHERE ACCOUNT_NUMBER = @p0", "1001001001");
            string latest = TestDb.Value("AUBOIS", "SELECT to_char(MAX(TRAN_DATE), 'DDMMYYYY') AS V FROM ACCOUNT_TRANSACTIONS WHERE ACCOUNT_NUMBER = @p0", "1001001001");
            ChannelHeader header = ServiceFixture.NewHeader();
            AccountMiniStatementResponseDTO response;
            client.GetAccountMiniStmt(ref header, new AccountMiniStatementRequsetDTO { AccountNumber = "1001001001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // The count comes from the service's own MINI_STMT_TRANSACTION_COUNT setting, so the
            // account must hold at least that many transactions for this to pass.
            Assert.Equal(int.Parse(ConfigurationManager.AppSettings["MINI_STMT_TRANSACTION_COUNT"]), response.Transactions.Length);
            Assert.Equal(latest, response.Transactions[0].TranDate);
            // The latest line must carry the account's current balance, which shows the running
            // balance ends at the stored BALANCE.
            Assert.Equal(balance, response.Transactions[0].TranBalance);
        }

        [Fact]
        public void GetAccountStatement_LinesInRangeWithRunningBalance()
        {
            // A window from 60 to 20 days back, taken from today, so the seeded transactions must
            // fall in it relative to the day the test runs.
            DateTime from = DateTime.Today.AddDays(-60), to = DateTime.Today.AddDays(-20);
            // BETWEEN includes both ends, so transactions dated exactly on from or to are counted,
            // and the service must include them too for the counts to match.
            int count = int.Parse(TestDb.Value("AUBOIS", "SELECT COUNT(*) AS V FROM ACCOUNT_TRANSACTIONS WHERE ACCOUNT_NUMBER = @p0 AND TRAN_DATE BETWEEN @p1 AND @p2", "1001003001", from, to));
            ChannelHeader header;
            AccountStatementResponseDTO response = statement("1001003001", from.ToString("ddMMyyyy"), to.ToString("ddMMyyyy"), out header);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(count, response.Transactions.Length);
            // Each line's balance must equal the previous line's balance plus its signed amount:
            // after 1000.000, an amount of -250.000 must show 750.000. The loop starts at 1
            // because the first line has no predecessor, and with zero or one line it checks
            // nothing.
            for (int i = 1; i < count; i++)
                Assert.Equal(decimal.Parse(response.Transactions[i - 1].TranBalance) + decimal.Parse(response.Transactions[i].TranAmount), decimal.Parse(response.Transactions[i].TranBalance));
        }

        [Fact]
        public void GetAccountStatement_WithoutDates_IsTheCurrentMonth()
        {
            // The current month runs from the first of the month (date_trunc) through today, and
            // this is the range the service is expected to use when no dates are sent.
            int count = int.Parse(TestDb.Value("AUBOIS", "SELECT COUNT(*) AS V FROM ACCOUNT_TRANSACTIONS WHERE ACCOUNT_NUMBER = @p0 AND TRAN_DATE BETWEEN date_trunc('month', CURRENT_DATE) AND CURRENT_DATE", "1001004001"));
            string balance = TestDb.Value("AUBOIS", "SELECT BALANCE::text AS V FROM ACCOUNTS WHERE ACCOUNT_NUMBER = @p0", "1001004001");
            ChannelHeader header;
            // Null dates leave the range to the service's default.
            AccountStatementResponseDTO response = statement("1001004001", null, null, out header);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(count, response.Transactions.Length);
            // Last() throws on an empty list, and the date check needs a transaction dated today.
            // So the account must have one dated today, and the last line must bring the balance
            // to the stored one.
            Assert.Equal(DateTime.Today.ToString("ddMMyyyy"), response.Transactions.Last().TranDate);
            Assert.Equal(balance, response.Transactions.Last().TranBalance);
        }

        [Fact]
        public void GetAccountSummary_TheHoldersAccounts()
        {
            // The holder's accounts are joined in ascending account order, so the service must
            // also list them in that order for the joined strings to match.
            string accounts = TestDb.Value("AUBOIS", "SELECT string_agg(ACCOUNT_NUMBER, ',' ORDER BY ACCOUNT_NUMBER) AS V FROM ACCOUNTS WHERE CIF = @p0", "C1001");
            ChannelHeader header = ServiceFixture.NewHeader();
            AccountSummaryResponseDTO response;
            // The summary is asked by one account, 1001001002, and must answer all accounts of its
            // holder C1001.
            client.GetAccountSummary(ref header, new AccountSummaryRequsetDTO { AccountNumber = "1001001002" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("C1001", response.CIFNumber);
            Assert.Equal(accounts, string.Join(",", response.Accounts.Select(a => a.AccountNumber)));
        }

        [Fact]
        public void GetAccountDetail_StoredValues()
        {
            string iban = TestDb.Value("AUBOIS", "SELECT IBAN AS V FROM ACCOUNTS WHERE ACCOUNT_NUMBER = @p0", "1001001003");
            ChannelHeader header = ServiceFixture.NewHeader();
            AccountDetailResponseDTO response;
            client.GetAccountDetail(ref header, new AccountDetailRequsetDTO { AccountNumber = "1001001003" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("C1001", response.AccountDetail.CIFNumber);
            Assert.Equal(iban, response.AccountDetail.IBAN);
            // A literal from the seeded branch data, not read from the database.
            Assert.Equal("Salmiya", response.AccountDetail.HomeBranchName);
        }

        [Fact]
        public void GetCustomerInformation_StoredValues()
        {
            string name = TestDb.Value("AUBOIS", "SELECT NAME_EN AS V FROM CUSTOMERS WHERE CIF = @p0", "C1002");
            ChannelHeader header = ServiceFixture.NewHeader();
            CustomerInformationResponseDTO response;
            client.GetCustomerInformation(ref header, new CustomerInformationRequsetDTO { CustomerID = "C1002" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(name, response.CustomerDetails.CustomerNameEnglish);
            // A literal: C1002's retail/corporate flag in the seeded data.
            Assert.Equal("C", response.CustomerDetails.RetailCorporateFlag);
        }

        [Fact]
        public void GetNXPCustomerProfile_AccountDetailAndTheHoldersProfile()
        {
            // The holder's customer type code, which must come back in the customer out value.
            string segment = TestDb.Value("AUBOIS", "SELECT CUSTOMER_TYPE_CODE AS V FROM CUSTOMER_PROFILE WHERE CUSTOMER_ID = @p0", "C1004");
            ChannelHeader header = ServiceFixture.NewHeader();
            AccountDetailResponseDTO response;
            Customer customer;
            // One call fills both out values: the account detail and the profile of the account's
            // holder.
            client.GetNXPCustomerProfile(ref header, new AccountDetailRequsetDTO { AccountNumber = "1001004001" }, out response, out customer);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("C1004", response.AccountDetail.CIFNumber);
            Assert.Equal("C1004", customer.CustomerId);
            Assert.Equal(segment, customer.CustomerTypeCode);
        }

        // An account or customer OIS does not know: its error code in the header, no fault, no customer profile.
        [Fact]
        public void UnknownAccountOrCustomer_AnswersTheOISError()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            AccountBalanceResponseDTO balance;
            client.GetAccountBalance(ref header, new AccountBalanceRequsetDTO { AccountNumber = "9999999999" }, out balance);
            Assert.Equal("OIS0002", header.error.ErrorCode);
            // The response object is still returned with empty fields; if it were null this line
            // would throw instead of asserting.
            Assert.Null(balance.ActualBalance);

            header = ServiceFixture.NewHeader();
            AccountDetailResponseDTO detail;
            Customer customer;
            client.GetNXPCustomerProfile(ref header, new AccountDetailRequsetDTO { AccountNumber = "9999999999" }, out detail, out customer);
            Assert.Equal("OIS0002", header.error.ErrorCode);
            // The customer out value is also an object here, only without an id.
            Assert.Null(customer.CustomerId);

            header = ServiceFixture.NewHeader();
            CustomerInformationResponseDTO information;
            client.GetCustomerInformation(ref header, new CustomerInformationRequsetDTO { CustomerID = "C9999" }, out information);
            // An unknown customer gives OIS0003, while an unknown account gives OIS0002.
            Assert.Equal("OIS0003", header.error.ErrorCode);
        }
    }
}
