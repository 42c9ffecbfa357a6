/*
 * Tests the translation helpers inherited from AUBBPELibrary without the service running. A SOAP
 * envelope is parsed by MOManager into Int* fields, and Int* XML elements are turned back into
 * response DTOs through prepareChannelProxyResponse. xUnit builds a new instance for each test, so
 * the constructor's new managers keep element lists from carrying over between tests. A last test
 * round-trips detail DTOs through DataContractSerializer.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Linq;
using FENVIVIA.EAI.Translator.DTOs;
using FENVIVIA.EAI.Translator.MO;
using FENVIVIA.EAI.WELBELOR.BPE;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using Xunit;

namespace ChannelProxy.Tests
{
    // The translator rules every job rests on: request DTO leaves to Int* fields, Int* fields back to a response DTO.
    public class TranslatorTests : AUBBPELibrary
    {
        /// <summary>
        /// Read from the test project's appSettings, so parsing uses whatever mapping is configured
        /// under this key.
        /// </summary>
        private static readonly string PayBill = ConfigurationManager.AppSettings["SERVICECODE_PAY_BILL"];

        public TranslatorTests()
        {
            // Both inherited managers are set here, before any parse or prepare call reads them.
            _moManager = new MOManager();
            _dtoManager = new DTOManager();
        }

        private void receive(string operationBody)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // The body is wrapped in a SOAP 1.1 envelope. The dictionary filled by ref is not used
            // afterwards.
            _moManager.getMessageDTOFromSoap("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + operationBody + "</s:Body></s:Envelope>", ref dictionary, "CC");
        }

        [Fact]
        public void Parse_LeavesBecomeIntFields_HeaderSkipped_MappingApplied()
        {
            receive("<PayBill xmlns=\"http://tempuri.org/\"><Header><ChannelID>1</ChannelID></Header>"
                + "<BillPaymentRequest><CIFNumber>C1</CIFNumber><FromAccount>1001</FromAccount></BillPaymentRequest></PayBill>");
            // Works on the message that receive has just loaded.
            parseChannelProxyRequest(PayBill, "CC");

            Assert.Equal("C1", _moManager.getFieldValue("IntCIF"));
            // CIFNumber is mapped to IntCIF, so no IntCIFNumber field exists; a missing field
            // reads as "" rather than null.
            Assert.Equal("", _moManager.getFieldValue("IntCIFNumber"));
            Assert.Equal("1001", _moManager.getFieldValue("IntFromAccount"));
            // Leaves under Header are skipped, so the channel ID never becomes an Int field.
            Assert.Equal("", _moManager.getFieldValue("IntChannelID"));
            // After parsing, both managers hold the very same element list, not a copy.
            Assert.Same(_moManager._internalMessageElements, _dtoManager._internalMessageElements);
        }

        [Fact]
        public void Prepare_FillsStringsArraysAndNestedClasses()
        {
            // Each element is named Int plus the DTO property; repeated children become the items
            // of an array property.
            _moManager._internalMessageElements.Add(XElement.Parse("<IntTransactions><Transaction><TranAmount>5.000</TranAmount></Transaction>"
                + "<Transaction><TranAmount>7.000</TranAmount></Transaction></IntTransactions>"));
            _moManager._internalMessageElements.Add(XElement.Parse("<IntAccountDetail><AccountNumber>1001</AccountNumber>"
                + "<ExceptionMessages><ExceptionMessage><Message>Dormant</Message></ExceptionMessage></ExceptionMessages></IntAccountDetail>"));

            AccountMiniStatementResponseDTO statement = (AccountMiniStatementResponseDTO)prepareChannelProxyResponse(typeof(AccountMiniStatementResponseDTO), "X", "CC");
            Assert.Equal(new[] { "5.000", "7.000" }, System.Array.ConvertAll(statement.Transactions, t => t.TranAmount));

            AccountDetailResponseDTO detail = (AccountDetailResponseDTO)prepareChannelProxyResponse(typeof(AccountDetailResponseDTO), "X", "CC");
            Assert.Equal("1001", detail.AccountDetail.AccountNumber);
            // A nested class is filled too, including its own array of messages.
            Assert.Equal("Dormant", Assert.Single(detail.AccountDetail.ExceptionMessages).Message);
        }

        // The detail DTOs are data contracts too: their exception messages keep the text under DataContractSerializer.
        [Fact]
        public void ExceptionMessages_KeepTheirTextUnderTheDataContractSerializer()
        {
            AccountExtendedDetail account = roundTrip(new AccountExtendedDetail { ExceptionMessages = new[] { new ExceptionMessage { Message = "Dormant" } } });
            Assert.Equal("Dormant", Assert.Single(account.ExceptionMessages).Message);
            CustomerDetail customer = roundTrip(new CustomerDetail { ExceptionMessages = new[] { new CustomerExceptionMessage { Message = "Deceased" } } });
            Assert.Equal("Deceased", Assert.Single(customer.ExceptionMessages).Message);
        }

        private static T roundTrip<T>(T value)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream is rewound so ReadObject starts at the written data instead of its
                // end.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
