/*
 * Most tests call one card inquiry and compare the reply with literal values of the seeded cards.
 * The amounts are strings with three decimals, and the list order is part of the expected result.
 * StopDebitCard instead inserts its own card into AUBOIS and always removes it again. The last
 * test covers the errors for an unknown customer, a card that isn't the customer's, and a card
 * number with no match.
 */
using System;
using System.Configuration;
using System.Linq;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.CreditCard;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using Xunit;

namespace ChannelProxy.Tests
{
    // The card inquiries through the service, against the OIS stand-in and the cards of stubs/db/aubois*.sql.
    [Collection("Service")]
    public class CardInquiryTests
    {
        private const string OK = "0000";
        private readonly IChannelProxyService client;
        /// <summary>
        /// Used only by the stop test, to insert, check and delete its temporary card.
        /// </summary>
        private readonly OledbSqlHelper aubois = TestDb.Database("AUBOIS");

        public CardInquiryTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }

        [Fact]
        public void GetCreditCardSummary_ListsTheCustomersCreditCards()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            CreditCardSummaryResponseDTO response;
            client.GetCreditCardSummary(ref header, new CreditCardSummaryRequsetDTO { CIFNumber = "C1001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // C1001 holds exactly one credit card; Assert.Single fails otherwise.
            CardDetail card = Assert.Single(response.Cards);
            Assert.Equal("4455660000001001", card.CardNumber);
            // Limit, utilized, available, due and pending in one comparison. The available limit
            // is the limit less the amount utilized: 3000.000 less 750.000 is 2250.000.
            Assert.Equal(new[] { "3000.000", "750.000", "2250.000", "37.500", "150.000" },
                new[] { card.CardLimit, card.AmountUtilized, card.AvailableLimit, card.DueAmount, card.TransPendingAmount });
        }

        [Fact]
        public void GetCCPreviousStatement_KeepsOnlyTheRequestedCard()
        {
            // The reply lists C1001's credit card first, then this prepaid card.
            ChannelHeader header = ServiceFixture.NewHeader();
            CCPreviousStatementResponseDTO response;
            // A prepaid card number asked for through the credit card previous statement, so the
            // reply must be filtered down to it.
            client.GetCCPreviousStatement(ref header, new CCPreviousStatementRequsetDTO { CIFNumber = "C1001", CreditCardNumber = "5267890000001001" }, out response);

            // The figures add up as previous balance plus new transactions less payment credits:
            // 0.000 + 60.000 - 300.000 = -240.000.
            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("TRAVEL PREPAID", response.CardType);
            Assert.Equal(new[] { "0.000", "300.000", "60.000", "-240.000" },
                new[] { response.PreviousBalance, response.PaymentCredits, response.NewTransactions, response.NewBalance });
            Assert.Equal(new[] { "CARD LOAD", "DUTY FREE" }, response.Transactions.Select(t => t.TranDescription));
        }

        [Fact]
        public void GetCCCurrentStatement_GivesTheCurrentPeriod()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            CCCurrentStatementResponseDTO response;
            client.GetCCCurrentStatement(ref header, new CCCurrentStatementRequsetDTO { CIF = "C1001", CreditCardNumber = "4455660000001001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // Only the first four and last four digits stay: 4455660000001001 comes back as
            // 4455XXXXXXXX1001.
            Assert.Equal("4455XXXXXXXX1001", response.CardNumber);
            Assert.Equal("150.000", response.TransPendingAmount);
            // Description and billing amount are joined per transaction, so both the values and
            // their order are checked.
            Assert.Equal(new[] { "RESTAURANT 45.000", "FUEL STATION 105.000" }, response.Transactions.Select(t => t.TranDescription + " " + t.BillingAmount));
        }

        [Fact]
        public void GetPPCurrentStatement_GivesTheTransactionsOfThePeriod()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            PPCurrentStatementResponseDTO response;
            // FromDate is the first day of the previous month: on 15 March, AddDays(1 - 15) gives
            // 1 March and AddMonths(-1) gives 1 February. ToDate is today.
            client.GetPPCurrentStatement(ref header, new PPCurrentStatementRequsetDTO
            {
                CIF = "C1001",
                CreditCardNumber = "5267890000001001",
                FromDate = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1).ToString("ddMMyyyy"),
                ToDate = DateTime.Today.ToString("ddMMyyyy")
            }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("200.000", response.AvailableLimit);
            Assert.Equal(new[] { "CARD LOAD", "DUTY FREE", "HOTEL LONDON", "TAXI" }, response.Transactions.Select(t => t.TranDescription));
            // The third transaction is in a foreign currency: 52.000 GBP spent, billed as 20.000
            // in the card's currency.
            Assert.Equal(new[] { "GBP", "52.000", "20.000" }, new[] { response.Transactions[2].Currency, response.Transactions[2].TranAmount, response.Transactions[2].BillingAmount });
        }

        [Fact]
        public void GetDebitCardSummary_ListsTheCustomersDebitCards()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            DebitCardSummaryResponseDTO response;
            client.GetDebitCardSummary(ref header, new DebitCardSummaryRequsetDTO { CIFNumber = "C1001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // Both debit cards of C1001, in this order, each with its linked account.
            Assert.Equal(new[] { "4000110000001001 1001001001", "4000110000001003 1001001003" }, response.Cards.Select(c => c.CardNumber + " " + c.AccountNumber));
        }

        [Fact]
        public void StopDebitCard_StopsTheCardOnce()
        {
            // 40001199 plus a random number from 10000000 to 99999998 makes a 16-digit card number
            // that is unlikely to clash with seeded cards or other runs.
            string number = "40001199" + new Random().Next(10000000, 99999999);
            aubois.ExecuteNonQuery("INSERT INTO CARDS (CARD_NUMBER, CIF, CARD_TYPE, PRODUCT, HOLDER_NAME, ACCOUNT_NUMBER, CURRENCY, EXPIRY_DATE) "
                + "VALUES (@p0, 'C1003', 'DEBIT', 'VISA DEBIT', 'SARA NASSER', '1001003001', 'KWD', DATE '2029-01-31')", number);
            // The finally block deletes the card even when an assertion fails, so no stopped card
            // is left behind.
            try
            {
                StopDebitCardRequsetDTO request = new StopDebitCardRequsetDTO { CardNumber = number, AccountNumber = "1001003001", ReasonCode = "LOST" };
                ChannelHeader header = ServiceFixture.NewHeader();
                StopDebitCardResponseDTO response;
                client.StopDebitCard(ref header, request, out response);
                Assert.Equal(OK, header.error.ErrorCode);
                Assert.Equal("STOPPED", aubois.getSingleValue("SELECT STATUS FROM CARDS WHERE CARD_NUMBER = @p0", "STATUS", number));

                header = ServiceFixture.NewHeader();
                // The same request again: an already stopped card is answered CRD0003, so a card
                // can be stopped only once.
                client.StopDebitCard(ref header, request, out response);
                Assert.Equal("CRD0003", header.error.ErrorCode);
            }
            finally
            {
                aubois.ExecuteNonQuery("DELETE FROM CARDS WHERE CARD_NUMBER = @p0", number);
            }
        }

        [Fact]
        public void GetCustomerCards_GivesTheMatchingCardOfTheAccountsCustomer()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            CustomerProductInfoResponseDTO response;
            // Unlike the other inquiries, this call takes the card to look for as its last
            // argument and returns the matching card as a string; the response also names the
            // account's holder.
            string card = client.GetCustomerCards(ref header, new CustomerProductInfoRequsetDTO { AccountNumber = "1001004001" }, out response, "4000110000004001001");

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("4000110000004001001", card);
            Assert.Equal("C1004", response.CIFNumber);
        }

        [Fact]
        public void UnknownCustomerOrCard_AnswersAnErrorInTheHeader()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            CreditCardSummaryResponseDTO summary;
            client.GetCreditCardSummary(ref header, new CreditCardSummaryRequsetDTO { CIFNumber = "C9999" }, out summary);
            // CRD0001 for a customer with no cards on record.
            Assert.Equal("CRD0001", header.error.ErrorCode);

            header = ServiceFixture.NewHeader();
            CCCurrentStatementResponseDTO statement;
            client.GetCCCurrentStatement(ref header, new CCCurrentStatementRequsetDTO { CIF = "C1001", CreditCardNumber = "4455660000001002" }, out statement);
            // CRD0002 for a card number that isn't one of C1001's cards.
            Assert.Equal("CRD0002", header.error.ErrorCode);

            // No card of the customer matches: the service answers "" with its exception error.
            header = ServiceFixture.NewHeader();
            CustomerProductInfoResponseDTO products;
            Assert.Equal("", client.GetCustomerCards(ref header, new CustomerProductInfoRequsetDTO { AccountNumber = "1001004001" }, out products, "4000110000009999999"));
            Assert.Equal("9999", header.error.ErrorCode);
        }
    }
}
