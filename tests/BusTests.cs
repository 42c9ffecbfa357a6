using System;
using System.Configuration;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.Prepaid;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileUpdate;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.SendMobileSMS;
using Xunit;

namespace ChannelProxy.Tests
{
    // The jobs that go through the WELBELOR bus stand-in (stubs/BusStandIn.Messages.cs), checked against the aubois data.
    [Collection("Service")]
    public class BusTests
    {
        private readonly IChannelProxyService client;
        private readonly OledbSqlHelper aubois = TestDb.Database("AUBOIS");

        public BusTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }

        [Fact]
        public void MobileUpdate_StoresTheNewNumber()
        {
            // "TB" plus 12 hex digits of a new Guid makes a 14-character CIF that is unique to
            // each run, so runs never meet each other's rows.
            string cif = "TB" + Guid.NewGuid().ToString("N").Substring(0, 12);
            aubois.ExecuteNonQuery("INSERT INTO CUSTOMERS (CIF, NAME_EN, RETAIL_CORPORATE_FLAG, REMEDIAL_FLAG, MARKET_SEGMENT_CODE, MOBILE_NO, MOBILE_OPERATOR) "
                + "VALUES (@p0, 'Bus Test', 'R', 'N', 'RETAIL', '50009999', 'ZAIN')", cif);
            ChannelHeader header = ServiceFixture.NewHeader();
            UpdateMobileResponseDTO response;
            client.MobileUpdate(ref header, new UpdateMobileRequestDTO { CustomerID = cif, Number = "60001234", Operator = "STC" }, out response);
            // The stored value is read and the row deleted before any assertion, so a failing
            // assertion still removes the customer; an exception from the service call would leave
            // it behind.
            string stored = aubois.getSingleValue("SELECT MOBILE_NO || '/' || MOBILE_OPERATOR AS M FROM CUSTOMERS WHERE CIF = @p0", "M", cif);
            aubois.ExecuteNonQuery("DELETE FROM CUSTOMERS WHERE CIF = @p0", cif);

            Assert.Equal("True", response.Status);
            Assert.Equal("0000", header.error.ErrorCode);
            // Number and operator joined by "/", so one comparison checks both columns.
            Assert.Equal("60001234/STC", stored);
        }

        [Fact]
        public void MobileUpdate_UnknownCustomerIsRefused()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            UpdateMobileResponseDTO response;
            client.MobileUpdate(ref header, new UpdateMobileRequestDTO { CustomerID = "C0000", Number = "60001234", Operator = "STC" }, out response);

            // Status is text, so a refused update answers "False" with the generic 9999 code, not
            // an OIS code.
            Assert.Equal("False", response.Status);
            Assert.Equal("9999", header.error.ErrorCode);
        }

        [Fact]
        public void SendAUBSMS_RecordsTheSMS()
        {
            // A unique body lets the test find exactly the SENT_SMS row of this call.
            string text = "Bus test " + Guid.NewGuid().ToString("N");
            ChannelHeader header = ServiceFixture.NewHeader();
            SendSMSResponseDTO response;
            client.SendAUBSMS(ref header, new SendSMSRequestDTO { Number = "50001001", Operator = "Z", SMSLang = "EN", SMSText = text }, out response);

            Assert.Equal("Successfully Sent", response.SMSStatus);
            Assert.Equal("0000", header.error.ErrorCode);
            // TO_ADDR must be the number followed directly by the operator ("50001001" + "Z"), and
            // language EN must be stored as the en-US locale.
            Assert.Equal("50001001Z/en-US", aubois.getSingleValue("SELECT TO_ADDR || '/' || LOCALE AS S FROM SENT_SMS WHERE BODY = @p0", "S", text));
        }

        [Fact]
        public void GetPrepaidCardBalance_AnswersTheRequestedCard()
        {
            // The card's stored balance, which must appear both as available limit and as
            // outstanding balance.
            string balance = aubois.getSingleValue("SELECT BALANCE FROM CARDS WHERE CARD_NUMBER = '5267890000004001'", "BALANCE");
            ChannelHeader header = ServiceFixture.NewHeader();
            CardBalanceResponseDTO response;
            client.GetPrepaidCardBalance(ref header, new CardBalanceRequestDTO { CIFNumber = "C1004", card_no = "5267890000004001" }, out response);

            Assert.Equal("0000", header.error.ErrorCode);
            // Assert.Single fails unless the reply holds exactly one prepaid card, the one
            // requested.
            PPCardDetail card = Assert.Single(response.PPCards);
            Assert.Equal("KHALED SAAD", card.CardName);
            Assert.Equal("PREPAID", card.CardType);
            Assert.Equal("USD", card.Currency);
            Assert.Equal(balance, card.AvailableLimit);
            Assert.Equal(balance, card.outstanding_balance);
        }
    }
}
