/*
 * Drives the channel proxy client through each product inquiry and checks the returned DTOs field
 * by field against fixed seed data. Each test builds a new header with ServiceFixture.NewHeader
 * and passes it by ref, so the call can write its outcome into header.error, and reads the answer
 * from an out parameter. Success means ErrorCode "0000". The last test shows that an error code
 * from the back end reaches the header unchanged. Being in the "Service" collection, these tests
 * share one fixture with the other classes in it and never run in parallel with them.
 */
using System;
using System.Linq;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Exchange;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Loan;
using Xunit;

namespace ChannelProxy.Tests
{
    // The loan, standing order, exchange rate, product and ministry inquiries, answered by the OIS stand-in from
    // stubs/db/aubois-products.sql and aubois.sql.
    [Collection("Service")]
    public class ProductInquiryTests
    {
        /// <summary>
        /// The error code a successful call leaves in header.error. Each test asserts it before
        /// reading the response, so a failed call is reported as such rather than as a wrong field.
        /// </summary>
        private const string OK = "0000";
        /// <summary>
        /// Taken from the shared fixture, so every test in the collection talks to the same client.
        /// </summary>
        private readonly IChannelProxyService client;

        public ProductInquiryTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }

        [Fact]
        public void GetLoanSummary_SumsUpEachLoanOfTheAccountFromItsSchedule()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            LoanSummaryResponseDTO response;
            client.GetLoanSummary(ref header, new LoanSummaryRequsetDTO { AccountNumber = "1001001001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // Assert.Equal on sequences compares element by element, so the loans must also come
            // back in this order.
            Assert.Equal(new[] { "LN1001001", "LN1001002" }, response.Loans.Select(l => l.ContractReferenceNumber));
            LoanDetail loan = response.Loans[0];
            // The seven fields are compared in one array, in the order amount, outstanding,
            // installments, repaid, past due, next installment, type. The figures agree with 9
            // repaid shares of 6000.000 / 24 = 250.000, which leaves 6000.000 - 2250.000 =
            // 3750.000.
            Assert.Equal(new[] { "6000.000", "3750.000", "24", "9", "0", "267.188", "PERSONAL" },
                new[] { loan.Amount, loan.OutstandingAmount, loan.NoofInstallments, loan.NoofInstallmentsRePaid, loan.NoofInstallmentsPastDue, loan.NextInstallmentAmount, loan.LoanType });
        }

        [Fact]
        public void GetLoanPaymentSchedule_ListsEachComponentPaidOrDue()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            LoanPaymentScheduleResponseDTO response;
            client.GetLoanPaymentSchedule(ref header, new LoanPaymentScheduleRequsetDTO { ContractReferenceNumber = "LN1003001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("LN1003001", response.ContractReferenceNumber);
            Assert.Equal(24, response.PaymentSchedule.Length);
            // Unpaid entries carry an empty PaidDate rather than null, so the 10 paid ones are
            // counted by comparing with "".
            Assert.Equal(10, response.PaymentSchedule.Count(p => p.PaidDate != ""));
            PaymentRecord sixthInterest = response.PaymentSchedule[11];
            // An unpaid entry still reports its due amount, with an empty date and "0.000" paid,
            // not nulls.
            Assert.Equal(new[] { "INTEREST", "8.167", "", "0.000" }, new[] { sixthInterest.Component, sixthInterest.DueAmount, sixthInterest.PaidDate, sixthInterest.PaidAmount });
        }

        [Fact]
        public void GetStandingOrderSummary_ListsTheOrdersOfTheAccountWithTheirNextPayment()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            StandingOrderSummaryResponseDTO response;
            client.GetStandingOrderSummary(ref header, new StandingOrderSummaryRequsetDTO { AccountNumber = "1001001001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // The orders are compared in this order; the second one, read at index 1, is the
            // quarterly order.
            Assert.Equal(new[] { "1001001003", "1001002001" }, response.StandingOrders.Select(o => o.ToAccount));
            StandingOrderDetail quarterly = response.StandingOrders[1];
            // LastAmount differs from TransferAmount here, so the test can tell the two fields
            // apart.
            Assert.Equal(new[] { "250.000", "125.000", "QUARTERLY", "INVOICE 7781" }, new[] { quarterly.TransferAmount, quarterly.LastAmount, quarterly.PaymentFrequency, quarterly.ToComment });
            // The next payment date moves with the current day, so it is checked as an inclusive
            // range from today to three months ahead rather than as a fixed string. DateTime.Parse
            // reads it with the current culture.
            Assert.InRange(DateTime.Parse(quarterly.NextPaymentDate), DateTime.Today, DateTime.Today.AddMonths(3));
        }

        [Fact]
        public void GetExchangeRates_AddsTheConfiguredArabicNames()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            ExchangeRateResponseDTO response;
            // An empty request asks for every rate.
            client.GetExchangeRates(ref header, new ExchangeRateRequsetDTO(), out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(new[] { "AED", "EUR", "GBP", "JPY", "SAR", "USD" }, response.Rates.Select(r => r.CurrencyCode));
            RateRecord usd = response.Rates.Single(r => r.CurrencyCode == "USD");
            // Rates are strings compared exactly, so their number of decimals (six for the sell
            // rate, four for OneKDbuys) is part of the contract.
            Assert.Equal(new[] { "US DOLLAR", "دولار أمريكي", "0.309000", "3.2362" }, new[] { usd.CurrencyDescEng, usd.CurrencyDescArb, usd.TransferCustomerSellRate, usd.OneKDbuys });
            // JPY has no entry in the CurrencyArabicName section.
            Assert.Null(response.Rates.Single(r => r.CurrencyCode == "JPY").CurrencyDescArb);
        }

        [Fact]
        public void GetCustomerProductInformation_ListsTheAccountHoldersProducts()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            CustomerProductInfoResponseDTO response;
            client.GetCustomerProductInformation(ref header, new CustomerProductInfoRequsetDTO { AccountNumber = "1001001002" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal(new[] { "C1001", "Ahmad Ali", "RETAIL" }, new[] { response.CIFNumber, response.Name, response.MarketSegment });
            // Each instrument is flattened to "category number type currency", so Contains can
            // match a whole record regardless of where it sits in the list.
            string[] instruments = response.Instruments.Select(i => i.Category + " " + i.Number + " " + i.Type + " " + i.Currency).ToArray();
            Assert.Contains("ACCOUNT 1001001002 SAVINGS USD", instruments);
            Assert.Contains("CARD 5267890000001001 PREPAID KWD", instruments);
            Assert.Contains("LOAN LN1001002 HOUSING KWD", instruments);
            // Both numbers occur elsewhere in the seed data, as a standing order target and a loan
            // contract, so this checks that the list is limited to this holder's products.
            Assert.DoesNotContain(response.Instruments, i => i.Number == "1001002001" || i.Number == "LN1003001");
        }

        [Fact]
        public void GetMinistrySalary_ListsTheMinistries()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            MinistrySalaryResponseDTO response;
            client.GetMinistrySalary(ref header, new MinistrySalaryRequsetDTO(), out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // The predicate form only needs this ministry to be present; other entries may appear
            // too.
            Assert.Contains(response.Ministries, m => m.MinistryCode == "MOH" && m.MinistryName == "MINISTRY OF HEALTH");
        }

        [Fact]
        public void UnknownAccountOrContract_ReachesTheHeaderAsTheBackEndsError()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            LoanSummaryResponseDTO loans;
            // An unknown account raises no exception; the failure only shows as the code in the
            // header.
            client.GetLoanSummary(ref header, new LoanSummaryRequsetDTO { AccountNumber = "1009999999" }, out loans);
            Assert.Equal("OIS0002", header.error.ErrorCode);

            // A new header is used so the second check cannot read the first call's code.
            header = ServiceFixture.NewHeader();
            LoanPaymentScheduleResponseDTO schedule;
            client.GetLoanPaymentSchedule(ref header, new LoanPaymentScheduleRequsetDTO { ContractReferenceNumber = "LN0000000" }, out schedule);
            // An unknown contract yields a different code than an unknown account.
            Assert.Equal("OIS0005", header.error.ErrorCode);
        }
    }
}
