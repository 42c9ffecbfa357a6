/*
 * Drives the channel proxy client through transfers, bill payments, FNS teller sign-on and
 * sign-off, Waqala rates, beneficiaries and customer limits, checking both the answer and the rows
 * it leaves in the AUBOIS and NCRODS databases. Every call gets a fresh ChannelHeader from
 * ServiceFixture.NewHeader, because the service reports its outcome in header.error through the
 * ref parameter. Tests that move money read balances and used limits before the call and assert on
 * the difference, since all tests share the same rows and earlier runs leave them changed.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Beneficiary;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.FNS;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Waqala;
using Xunit;

namespace ChannelProxy.Tests
{
    // Transfers, bill payments, limits, beneficiaries and FNS through the service and the stand-ins, on the money
    // rows of stubs/db/aubois-money.sql (customer C7001: RETAIL, accounts 7001000001-3, its credit and prepaid card).
    [Collection("Service")]
    public class PaymentTests
    {
        private const string OK = "0000";
        /// <summary>
        /// Taken from the shared fixture of the Service collection, so every test in the class
        /// talks to the same service.
        /// </summary>
        private readonly IChannelProxyService client;

        public PaymentTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }


        private static decimal Balance(string account)
        {
            // Balances are read as text and parsed with the invariant culture, so a value like
            // 100.250 keeps its decimal point whatever the machine's culture.
            return decimal.Parse(TestDb.Value("AUBOIS", "SELECT BALANCE FROM ACCOUNTS WHERE ACCOUNT_NUMBER = @p0", account), CultureInfo.InvariantCulture);
        }

        private static decimal CardBalance(string card)
        {
            return decimal.Parse(TestDb.Value("AUBOIS", "SELECT BALANCE FROM CARDS WHERE CARD_NUMBER = @p0", card), CultureInfo.InvariantCulture);
        }

        private static decimal Used(string serviceKey)
        {
            string used = TestDb.Value("AUBOIS", "SELECT USED_AMOUNT FROM CUSTOMER_LIMIT_USAGE WHERE RELATIONSHIP_NUM = 'C7001' AND SERVICE_KEY = @p0", serviceKey);
            // A service key with no usage row yet reads as empty and counts as 0, so the
            // before-and-after difference still works on the first payment.
            return used == "" ? 0m : decimal.Parse(used, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a bill for C7001 in KWD with one amount as from, to and transfer amount and no
        /// charges, so a paid bill lowers the account by exactly that amount. The random
        /// description suffix lets SafRows find the rows of this one bill.
        /// </summary>
        private static BillPaymentRequestDTO Bill(string service, string number, string fromAccount, string toAccount, string amount)
        {
            return new BillPaymentRequestDTO
            {
                CIFNumber = "C7001", FromAccount = fromAccount, FromCurrency = "KWD", ToAccount = toAccount, FromAmount = amount,
                ToAmount = amount, TransferAmount = amount, Charges = "0", UtilityService = service, UtilityNumber = number,
                Description = "BILL " + Guid.NewGuid().ToString("N").Substring(0, 12)
            };
        }

        private static int SafRows(string description)
        {
            // Counts the SAF_BILL_PAYMENT rows whose fld13 holds the bill description, which is
            // how the tests tell whether a payment was stored for retry.
            return int.Parse(TestDb.Value("NCRODS", "SELECT COUNT(*) FROM SAF_BILL_PAYMENT WHERE fld13 = @p0", description));
        }

        [Fact]
        public void ValidateFundsTransfer_PricesTheTransferForTheCustomer()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            ValidateFundsTransferResponseDTO response;
            client.ValidateFundsTransfer(ref header, new ValidateFundsTransferRequestDTO
            {
                CIFNumber = "C7001", FromAccount = "7001000001", FromCurrency = "KWD", ToAccount = "7001000002", ToCurrency = "KWD",
                TransferAmount = "100", Description = "OWN TRANSFER"
            }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("C7001", response.CIFNumber);
            // Amounts come back with three decimals: 100 transferred with 0.250 charges gives a
            // total of 100.250.
            Assert.Equal("100.000", response.KDEquivalent);
            Assert.Equal("0.250", response.Charges);
            Assert.Equal("100.250", response.TotalAmount);
            Assert.Equal("100.000", response.ToAmount);
        }

        [Fact]
        public void ValidateFundsTransfer_AboveTheLimitIsRefused()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            ValidateFundsTransferResponseDTO response;
            client.ValidateFundsTransfer(ref header, new ValidateFundsTransferRequestDTO
            {
                CIFNumber = "C7001", FromAccount = "7001000001", FromCurrency = "KWD", ToAccount = "7001000002", TransferAmount = "6000"
            }, out response);

            // 6000 is above the 5000 FUNDS_TRANSFER limit that GetCustomerLimits reports for
            // C7001, so validation refuses it with LMT0001.
            Assert.Equal("LMT0001", header.error.ErrorCode);
        }

        [Fact]
        public void ExecuteFundsTransfer_MovesTheMoneyAndTheUsedLimit()
        {
            decimal from = Balance("7001000001"), to = Balance("7001000002"), used = Used("FUNDS_TRANSFER");
            ChannelHeader header = ServiceFixture.NewHeader();
            FundsTransferResponseDTO response;
            client.ExecuteFundsTransfer(ref header, new FundsTransferRequestDTO
            {
                CIFNumber = "C7001", FromAccount = "7001000001", FromCurrency = "KWD", ToAccount = "7001000002", ToCurrency = "KWD",
                FromAmount = "10", ToAmount = "10", TransferAmount = "10", Charges = "0.250", Description = "OWN TRANSFER"
            }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // The source loses the amount plus charges (10 + 0.250 = 10.25), the target gains only
            // 10, and the used limit grows by the amount alone.
            Assert.Equal(from - 10.25m, Balance("7001000001"));
            Assert.Equal(to + 10m, Balance("7001000002"));
            Assert.Equal(used + 10m, Used("FUNDS_TRANSFER"));
            // AccountBalance in the answer is the source balance after the debit.
            Assert.Equal(Balance("7001000001"), decimal.Parse(response.AccountBalance, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ValidateBillsPayment_PricesThePaymentToTheBiller()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            ValidateBillsPaymentResponseDTO response;
            client.ValidateBillsPayment(ref header, new ValidateBillsPaymentRequestDTO
            {
                CIFNumber = "C7001", FromAccount = "7001000001", FromCurrency = "KWD", BillerID = "ELEC", BillReference = "M-4711", TransferAmount = "15"
            }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // The biller ID ELEC resolves to the biller's account, and the description is the
            // biller's name followed by the bill reference.
            Assert.Equal("7002000001", response.ToAccount);
            Assert.Equal("ELECTRICITY AND WATER M-4711", response.Description);
            Assert.Equal("15.000", response.KDEquivalent);
            Assert.Equal("0.250", response.Charges);
        }

        [Fact]
        public void PayBill_UtilityIsATransferAndUsesTheBillLimit()
        {
            decimal from = Balance("7001000001"), biller = Balance("7002000001"), used = Used("BILL_PAYMENT");
            ChannelHeader header = ServiceFixture.NewHeader();
            BillPaymentResponseDTO response;
            // Service 01 is a utility bill, paid as a transfer from the customer's account to the
            // biller's account.
            client.PayBill(ref header, Bill("01", "M-4711", "7001000001", "7002000001", "15"), out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(from - 15m, Balance("7001000001"));
            Assert.Equal(biller + 15m, Balance("7002000001"));
            Assert.Equal(used + 15m, Used("BILL_PAYMENT"));
        }

        [Fact]
        public void PayBill_UtilityWithoutTheBalanceIsRefusedAndNotPaidByCard()
        {
            decimal from = Balance("7001000003"), used = Used("BILL_PAYMENT");
            // Account 7001000003 cannot cover 50, so the payment fails with TRF0003.
            BillPaymentRequestDTO bill = Bill("01", "M-4711", "7001000003", "7002000001", "50");
            ChannelHeader header = ServiceFixture.NewHeader();
            BillPaymentResponseDTO response;
            client.PayBill(ref header, bill, out response);

            Assert.Equal("TRF0003", header.error.ErrorCode);
            Assert.Equal(from, Balance("7001000003"));
            Assert.Equal(used, Used("BILL_PAYMENT"));
            // No SAF row means a refused utility payment is not stored for retry, unlike a refused
            // card payment.
            Assert.Equal(0, SafRows(bill.Description));
        }

        [Fact]
        public void PayBill_PaysTheCreditAndThePrepaidCard()
        {
            decimal from = Balance("7001000001"), credit = CardBalance("4455667001000001"), prepaid = CardBalance("5267897001000001");
            decimal used = Used("BILL_PAYMENT");
            ChannelHeader header = ServiceFixture.NewHeader();
            BillPaymentResponseDTO response;
            // Service 02 pays a card: the utility number is the card number and ToAccount stays
            // empty.
            client.PayBill(ref header, Bill("02", "4455667001000001", "7001000001", "", "25"), out response);
            Assert.Equal(OK, header.error.ErrorCode);
            // FromAmount comes back with three decimals, 25 as 25.000.
            Assert.Equal("25.000", response.FromAmount);

            header = ServiceFixture.NewHeader();
            client.PayBill(ref header, Bill("02", "5267897001000001", "7001000001", "", "10"), out response);
            Assert.Equal(OK, header.error.ErrorCode);

            Assert.Equal(from - 35m, Balance("7001000001"));
            Assert.Equal(credit - 25m, CardBalance("4455667001000001"));
            // Paying the credit card lowers its balance by 25 while the prepaid card's balance
            // rises by 10; the account loses both, 35 in all, and the bill limit grows by the same
            // 35.
            Assert.Equal(prepaid + 10m, CardBalance("5267897001000001"));
            Assert.Equal(used + 35m, Used("BILL_PAYMENT"));
        }

        [Fact]
        public void PayBill_ARefusedCardPaymentIsKeptInSAFAndAnsweredWithTheBusError()
        {
            decimal from = Balance("7001000001"), used = Used("BILL_PAYMENT");
            // The card side refuses this card number.
            BillPaymentRequestDTO bill = Bill("02", "4455669999999999", "7001000001", "", "5");
            ChannelHeader header = ServiceFixture.NewHeader();
            BillPaymentResponseDTO response;
            client.PayBill(ref header, bill, out response);

            // The client gets the bus error BPY0001, while the account and the used limit stay as
            // they were.
            Assert.Equal("BPY0001", header.error.ErrorCode);
            Assert.Equal(from, Balance("7001000001"));
            Assert.Equal(used, Used("BILL_PAYMENT"));
            Assert.Equal(1, SafRows(bill.Description));
            // The stored card number keeps its first six and last four digits and masks the rest
            // with X.
            Assert.Equal("445566XXXXXX9999", TestDb.Value("NCRODS", "SELECT fld12 FROM SAF_BILL_PAYMENT WHERE fld13 = @p0", bill.Description));
        }

        [Fact]
        public void DoFNSUserSignOn_RemembersTheTeller()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            client.DoFNSUserSignOn(ref header, new FNSUserSignOnRequestDTO { TellerID = "IVR01", TellerPassword = "ivr01pass", Branch = "Head Office", Terminal = "T7", Language = "EN" });

            Assert.Equal(OK, header.error.ErrorCode);
            // Sign-on stores the teller's terminal in FNS_SIGN_ONS under the teller ID.
            Assert.Equal("T7", TestDb.Value("AUBOIS", "SELECT TERMINAL FROM FNS_SIGN_ONS WHERE TELLER_ID = 'IVR01'"));
        }

        [Fact]
        public void DoFNSUserSignOff_ForgetsTheTellerAndRefusesOneNotSignedOn()
        {
            // Signs IVR02 on directly; ON CONFLICT DO NOTHING lets the insert pass when an earlier
            // run left the row behind.
            TestDb.Value("AUBOIS", "INSERT INTO FNS_SIGN_ONS (TELLER_ID) VALUES ('IVR02') ON CONFLICT DO NOTHING");
            ChannelHeader header = ServiceFixture.NewHeader();
            client.DoFNSUserSignOff(ref header, new FNSUserSignOffRequestDTO { TellerID = "IVR02" });
            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("0", TestDb.Value("AUBOIS", "SELECT COUNT(*) FROM FNS_SIGN_ONS WHERE TELLER_ID = 'IVR02'"));

            header = ServiceFixture.NewHeader();
            // A second sign-off finds no row for the teller and is refused with FNS0002.
            client.DoFNSUserSignOff(ref header, new FNSUserSignOffRequestDTO { TellerID = "IVR02" });
            Assert.Equal("FNS0002", header.error.ErrorCode);
        }

        [Fact]
        public void GetWaqalaRates_AnswersTheRatesOfTheProductInTheCurrency()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            WaqalaRateResponseDTO response;
            client.GetWaqalaRates(ref header, new WaqalaRateRequestDTO { ProductType = "WAQALA", Currency = "USD" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // The rates come back in the order 1 MONTH then 6 MONTHS, and Rate1 keeps four
            // decimals.
            Assert.Equal(new[] { "1 MONTH", "6 MONTHS" }, response.WaqalaRates.Select(r => r.Duration));
            Assert.Equal("3.7500", response.WaqalaRates[0].Rate1);
        }

        [Fact]
        public void GetAccountBeneficiaries_AnswersTheActiveLocalOnesAndRefusesAnUnknownCustomer()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            GetAccountBenficiaryResponseDTO response;
            client.GetAccountBeneficiaries(ref header, new GetAccountBenficiaryRequestDTO { CustomerID = "C7001" }, out response);
            Assert.Equal(OK, header.error.ErrorCode);
            // Both the names and their order are checked.
            Assert.Equal(new[] { "AHMAD ALI", "FAHAD MONA" }, response.Beneficiaries.Select(b => b.BENF_NAME));

            header = ServiceFixture.NewHeader();
            client.GetAccountBeneficiaries(ref header, new GetAccountBenficiaryRequestDTO { CustomerID = "C0000" }, out response);
            // Customer C0000 is refused with BNF0001.
            Assert.Equal("BNF0001", header.error.ErrorCode);
        }

        [Fact]
        public void GetCustomerLimits_AnswersLimitUsedAndAvailablePerService()
        {
            // The used amount is read first, since earlier transfers in this run or before it have
            // raised it.
            decimal used = Used("FUNDS_TRANSFER");
            ChannelHeader header = ServiceFixture.NewHeader();
            GetCustomerLimitsResponseDTO response;
            client.GetCustomerLimits(ref header, new GetCustomerLimitsRequestDTO { CustomerID = "C7001", CustomerMarketSegment = "RETAIL" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // One limit comes back per service key, BILL_PAYMENT first, so index 1 is
            // FUNDS_TRANSFER.
            Assert.Equal(new[] { "BILL_PAYMENT", "FUNDS_TRANSFER" }, response.CustomerLimits.Select(l => l.SERVICE_KEY));
            Assert.Equal(5000m, decimal.Parse(response.CustomerLimits[1].LIMIT_AMOUNT, CultureInfo.InvariantCulture));
            Assert.Equal(used, decimal.Parse(response.CustomerLimits[1].USED_AMOUNT, CultureInfo.InvariantCulture));
            // The available amount is the limit less the used amount, so 10 used leaves 4990 of
            // 5000.
            Assert.Equal(5000m - used, decimal.Parse(response.CustomerLimits[1].AVAILABLE_AMOUNT, CultureInfo.InvariantCulture));
        }
    }
}
