/*
 * Each test first sets the rows it depends on, in NCRODS (CUSTOMER_PIN_INFO through
 * CustomerPINInfo.Add) and in AUBOIS (OTPS, TPINS), then makes one or more service calls.
 * Afterwards it reads back the PIN information, the kept OTP or TPIN, and the TRANSACTION_LOG row
 * that the call wrote under the header's ReferenceID. The helpers at the end hold that setup and
 * lookup. Because transactionLog reads the header after the call, it must be given the header as
 * the service returned it. Several tests pass an account number where an identity is expected and
 * check that the service resolved it to the CIF.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN;
using Xunit;

namespace ChannelProxy.Tests
{
    // The customer, PIN, OTP and TPIN jobs through the service, the OIS stand-in and the OTP and TPIN stand-ins. The
    // customers C6001-C6006 are stubs/db/aubois-customer.sql's; each test sets the CUSTOMER_PIN_INFO rows, OTPs and
    // TPINs of its identities first, as these persist across runs. GenerateOTP and GenerateGenericOTP send their SMS
    // through the bus stand-in (SEND_SMS_RQ) with SMSDefaultInfo's Locale_<lang> and the SMS_TEMPLATE texts.
    [Collection("Service")]
    public class CustomerPinTests
    {
        private const string OK = "0000";
        private readonly IChannelProxyService client;

        public CustomerPinTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }

        [Fact]
        public void CheckCustomerStatus_ByCIFAndByAccount_AnswersTheRegisteredCustomer()
        {
            // Registered as a TPIN customer with status 5, so the status check has a row to
            // answer.
            registerPin("C6005", CUST_TYPE.TPIN, PIN_TYPE.TPIN, "5");
            ChannelHeader header = ServiceFixture.NewHeader();
            CheckCustomerStatusResponseDTO response;

            // Asked by CIF first; the second call asks by account and must resolve it to the same
            // customer.
            client.CheckCustomerStatus(ref header, new CheckCustomerStatusRequsetDTO { CustomerID = "C6005" }, out response);
            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("5", response.CustomerPINInfo.CUSTOMER_STATUS_CODE);
            Assert.Equal("TPIN", response.CustomerPINInfo.CUST_TYPE_CODE_DESC);

            header = ServiceFixture.NewHeader();
            client.CheckCustomerStatus(ref header, new CheckCustomerStatusRequsetDTO { AccountNumber = "6005000001" }, out response);
            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("C6005", response.CustomerPINInfo.IDENTITY_NUMBER);
            Assert.Equal("R", response.IsRetailCorporate);
            Assert.Equal("N", response.IsRemedial);
            // The log row of the account call must hold both the resolved customer and the account
            // asked for.
            Dictionary<string, string> log = transactionLog(header);
            Assert.Equal("CHECK_CUSTOMER_STATUS", log["service_code"]);
            Assert.Equal("C6005", log["customer_id"]);
            Assert.Equal("6005000001", log["account_number"]);
        }

        [Fact]
        public void CheckCustomerStatus_MigratedActiveCustomer_IsAnsweredNotRegisteredByCode()
        {
            // A migrated customer stored with status 6 and authorized by "10"; the reply must turn
            // this into status 4 with the migrated description.
            registerPin("C6901", CUST_TYPE.MIGRATED, PIN_TYPE.TPIN, "6", "10");
            ChannelHeader header = ServiceFixture.NewHeader();
            CheckCustomerStatusResponseDTO response;
            client.CheckCustomerStatus(ref header, new CheckCustomerStatusRequsetDTO { CustomerID = "C6901" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("4", response.CustomerPINInfo.CUSTOMER_STATUS_CODE);
            Assert.Equal("MIGRATED PIN - ATM", response.CustomerPINInfo.CUST_TYPE_CODE_DESC);
        }

        [Fact]
        public void CheckCustomerStatus_UnregisteredUnknownOrMissingIdentity_AnswersErrors()
        {
            // Removing the row makes C6003 unregistered: code 0002, CUST_TYPE_CODE "0", but the
            // identity is still resolved from the account.
            TestDb.Execute("NCRODS", "DELETE FROM CUSTOMER_PIN_INFO WHERE IDENTITY_NUMBER = @p0", "C6003");
            ChannelHeader header = ServiceFixture.NewHeader();
            CheckCustomerStatusResponseDTO response;
            client.CheckCustomerStatus(ref header, new CheckCustomerStatusRequsetDTO { AccountNumber = "6003000001" }, out response);
            Assert.Equal("0002", header.error.ErrorCode);
            Assert.Equal("0", response.CustomerPINInfo.CUST_TYPE_CODE);
            Assert.Equal("C6003", response.CustomerPINInfo.IDENTITY_NUMBER);
            Assert.Equal("L", response.IsRetailCorporate);

            header = ServiceFixture.NewHeader();
            // An account unknown to OIS gives OIS0002, as in the account inquiries.
            client.CheckCustomerStatus(ref header, new CheckCustomerStatusRequsetDTO { AccountNumber = "6999000001" }, out response);
            Assert.Equal("OIS0002", header.error.ErrorCode);

            header = ServiceFixture.NewHeader();
            // An empty CustomerID with no account gives the generic 9999 code.
            client.CheckCustomerStatus(ref header, new CheckCustomerStatusRequsetDTO { CustomerID = "" }, out response);
            Assert.Equal("9999", header.error.ErrorCode);
        }

        [Fact]
        public void CheckIfCardEligibleForPINGen_RetailCardOnATM_AnswersTheCIF()
        {
            // The "10" passed to NewHeader is the channel this test treats as ATM.
            ChannelHeader header = ServiceFixture.NewHeader("10");
            CardElegibleForPINGenResponseDTO response;
            client.CheckIfCardEligibleForPINGen(ref header, new CardElegibleForPINGenRequsetDTO { DebitCard = "4000116001000001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("C6001", response.CustomerID);
            Dictionary<string, string> log = transactionLog(header);
            // The log keeps the card masked to its first six and last four digits
            // (4000116001000001 as 400011XXXXXX0001), with the retail and remedial flags in the
            // reserved fields.
            Assert.Equal("400011XXXXXX0001", log["debit_card_number"]);
            Assert.Equal("R", log["reserved50_1"]);
            Assert.Equal("N", log["reserved50_2"]);
        }

        [Fact]
        public void CheckIfCardEligibleForPINGen_JointCorporateOrRemedialOnATM_IsRefused()
        {
            // Three cards that are all refused with 0003 on the ATM channel.
            foreach (string card in new[] { "4000116001000002", "4000116002000001", "4000116003000001" })
            {
                ChannelHeader atm = ServiceFixture.NewHeader("10");
                CardElegibleForPINGenResponseDTO refused;
                client.CheckIfCardEligibleForPINGen(ref atm, new CardElegibleForPINGenRequsetDTO { DebitCard = card }, out refused);
                Assert.Equal("0003", atm.error.ErrorCode);
            }

            // The second of those cards is accepted on channel "1", so the refusal depends on the
            // channel.
            ChannelHeader ivr = ServiceFixture.NewHeader("1");
            CardElegibleForPINGenResponseDTO response;
            client.CheckIfCardEligibleForPINGen(ref ivr, new CardElegibleForPINGenRequsetDTO { DebitCard = "4000116002000001" }, out response);
            Assert.Equal(OK, ivr.error.ErrorCode);
            Assert.Equal("C6002", response.CustomerID);
        }

        [Fact]
        public void UpdatePINInformation_AuthorisationRetriesAndCallTransfer()
        {
            registerPin("C6006", CUST_TYPE.TPIN, PIN_TYPE.TPIN, "5");
            ChannelHeader auth = ServiceFixture.NewHeader();
            // TransactionType picks which update UpdatePINInformation performs; the three calls
            // here each use a different one.
            auth.TransactionType = "TPIN_AUTH";
            // IDENTITY_NUMBER carries an account number here; the service must store the change
            // under C6006. The change date is sent as text and stored as the date itself.
            client.UpdatePINInformation(ref auth, new CustomerPINInfo { IDENTITY_NUMBER = "6006000001", LAST_PIN_CHANGE_DATE = "2026-12-01 10:30:00" },
                new UpdateCustomerPINErrorDTO { ErrorCode = "000" });
            Assert.Equal(OK, auth.error.ErrorCode);
            Dictionary<string, string> pin = pinInfo("C6006");
            Assert.NotNull(pin["last_succesful_auth_date"]);
            Assert.NotNull(pin["last_pin_entry_date"]);
            // The column comes back as text and is parsed with the invariant culture, so the check
            // doesn't depend on the machine's date format.
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), DateTime.Parse(pin["last_pin_change_date"], CultureInfo.InvariantCulture));
            Assert.Equal("C6006", transactionLog(auth)["customer_id"]);

            ChannelHeader retry = ServiceFixture.NewHeader();
            retry.TransactionType = "UPD_IVR_PIN_RETRIES";
            // Error code 001 counts a failed IVR PIN entry.
            client.UpdatePINInformation(ref retry, new CustomerPINInfo { IDENTITY_NUMBER = "6006000001" }, new UpdateCustomerPINErrorDTO { ErrorCode = "001" });
            Assert.Equal(OK, retry.error.ErrorCode);
            // The count is "1" only because registerPin recreated the row just before, with no
            // retries used.
            Assert.Equal("1", pinInfo("C6006")["utilized_ivr_retries"]);

            ChannelHeader transfer = ServiceFixture.NewHeader();
            transfer.TransactionType = "UPD_CALL_TRANSFER_FLAG";
            // The transfer reuses the auth call's session, and its flag lands in reserved200_7 of
            // the auth call's log row, so this step must follow the auth step.
            transfer.SessionId = auth.SessionId;
            client.UpdatePINInformation(ref transfer, new CustomerPINInfo { TransferFlag = "Y" }, null);
            Assert.Equal(OK, transfer.error.ErrorCode);
            Assert.Equal("Y", transactionLog(auth)["reserved200_7"]);
        }

        [Fact]
        public void CheckPINHistory_AnswersOKForTheAccountHolder()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            CheckPINHistoryResponse response;
            client.CheckPINHistory(ref header, new CustomerPINInfo { IDENTITY_NUMBER = "6006000001" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            // No PIN history is kept for this holder, so exists is false even though the call
            // succeeds.
            Assert.False(response.exists);
            Dictionary<string, string> log = transactionLog(header);
            Assert.Equal("CHECK_PIN_HISTORY", log["service_code"]);
            Assert.Equal("C6006", log["customer_id"]);
        }

        [Fact]
        public void GenerateOTP_KeepsTheOTPAndMarksTheCustomerOTPGenerated()
        {
            // Both the PIN row and any old OTP are removed, so the generated OTP and the new
            // registration are this call's.
            TestDb.Execute("NCRODS", "DELETE FROM CUSTOMER_PIN_INFO WHERE IDENTITY_NUMBER = @p0", "C6101");
            TestDb.Execute("AUBOIS", "DELETE FROM OTPS WHERE IDENTITY_NUMBER = @p0", "C6101");
            ChannelHeader header = ServiceFixture.NewHeader();
            client.GenerateOTP(ref header, new GetOTPRequsetDTO { CustomerID = "C6101", LanguageCode = "EN" }, null, new MobileInfo { Number = "60006001", Operator = "Z" });

            Assert.Equal(OK, header.error.ErrorCode);
            Dictionary<string, string> otp = keptOtp("C6101", "TPIN");
            // The kept OTP must be exactly six digits.
            Assert.Matches("^[0-9]{6}$", otp["otp"]);
            Assert.Equal("0", otp["status_code"]);
            Dictionary<string, string> pin = pinInfo("C6101");
            // Generating the OTP registers the customer with status 1, customer type 4 and PIN
            // type 4.
            Assert.Equal(new[] { "1", "4", "4" }, new[] { pin["customer_status_code"], pin["cust_type_code"], pin["pin_type_code"] });
            Dictionary<string, string> log = transactionLog(header);
            Assert.Equal("GENERATE_OTP", log["service_code"]);
            Assert.Equal("60006001", log["mobile_no"]);
            Assert.Equal("1", log["reserved200_6"]);
        }

        [Fact]
        public void VerifyOTP_MarksTheCustomerOTPVerified()
        {
            registerPin("C6102", CUST_TYPE.EASY_BANKING, PIN_TYPE.OTP, "1");
            // An OTP valid for another 300 seconds with status 0, for registered customer status
            // 1.
            keepOtp("C6102", "TPIN", "482913", 300, "0");
            ChannelHeader header = ServiceFixture.NewHeader();
            client.VerifyOTP(ref header, new AuthenticateOTPRequsetDTO { CustomerID = "C6102", Password = "482913" }, null);

            Assert.Equal(OK, header.error.ErrorCode);
            // A successful verification moves the customer from status 1 to 2 and marks the OTP
            // with status 1, so it can't be verified again.
            Assert.Equal("2", pinInfo("C6102")["customer_status_code"]);
            Assert.Equal("1", keptOtp("C6102", "TPIN")["status_code"]);
            Assert.Equal("VERIFY_OTP", transactionLog(header)["service_code"]);
        }

        [Fact]
        public void VerifyOTP_WrongOrExpiredOTP_IsRefusedAndLeavesTheCustomer()
        {
            registerPin("C6103", CUST_TYPE.EASY_BANKING, PIN_TYPE.OTP, "1");
            keepOtp("C6103", "TPIN", "111111", 300, "0");
            ChannelHeader header = ServiceFixture.NewHeader();
            client.VerifyOTP(ref header, new AuthenticateOTPRequsetDTO { CustomerID = "C6103", Password = "222222" }, null);
            // A wrong value gives OTP0002.
            Assert.Equal("OTP0002", header.error.ErrorCode);

            // An expiry of -1 seconds keeps an OTP that has already expired, so even the right
            // value is refused, with OTP0003.
            keepOtp("C6103", "TPIN", "111111", -1, "0");
            header = ServiceFixture.NewHeader();
            client.VerifyOTP(ref header, new AuthenticateOTPRequsetDTO { CustomerID = "C6103", Password = "111111" }, null);
            Assert.Equal("OTP0003", header.error.ErrorCode);
            // Neither refusal changes the customer's status.
            Assert.Equal("1", pinInfo("C6103")["customer_status_code"]);
        }

        [Fact]
        public void GetOTPStatus_AnswersTheKeptStatus()
        {
            // No PIN row is set here; the status comes only from the kept OTP.
            keepOtp("C6104", "TPIN", "123456", 300, "0");
            ChannelHeader header = ServiceFixture.NewHeader();
            GetOTPStatusResponseDTO response;
            client.getOTPStatus(ref header, new GetOTPRequsetDTO { CustomerID = "C6104" }, out response);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("0", response.OTPStatusCode);
            Assert.Equal("GET_OTP_STATUS", transactionLog(header)["service_code"]);
        }

        [Fact]
        public void GenerateGenericOTP_WithoutModuleKey_KeepsATPINModuleOTP()
        {
            // No ModuleKey is sent, so the OTP must be kept under the TPIN module.
            TestDb.Execute("AUBOIS", "DELETE FROM OTPS WHERE IDENTITY_NUMBER = @p0", "C6105");
            ChannelHeader header = ServiceFixture.NewHeader();
            client.GenerateGenericOTP(ref header, new GetOTPRequsetDTO { CustomerID = "C6105", LanguageCode = "EN" }, null, new MobileInfo { Number = "60006001", Operator = "Z" });

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("0", keptOtp("C6105", "TPIN")["status_code"]);
            Dictionary<string, string> log = transactionLog(header);
            Assert.Equal("GENERATE_GEN_OTP", log["service_code"]);
            Assert.Equal("60006001", log["mobile_no"]);
        }

        [Fact]
        public void VerifyGenericOTP_UsesUpTheModuleOTP()
        {
            keepOtp("C6106", "TPIN", "735102", 300, "0");
            ChannelHeader header = ServiceFixture.NewHeader();
            // The module is named here, and the OTP of that module is the one used up (status 0 to
            // 1).
            client.VerifyGenericOTP(ref header, new AuthenticateOTPRequsetDTO { CustomerID = "C6106", Password = "735102", ModuleKey = "TPIN" }, null);

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("1", keptOtp("C6106", "TPIN")["status_code"]);
            Assert.Equal("VERIFY_GEN_OTP", transactionLog(header)["service_code"]);
        }

        [Fact]
        public void GetGenericOTPStatus_AnswersTheKeptStatusOrNotFound()
        {
            // Status 4 is answered as stored, without checking the expiry.
            keepOtp("C6107", "TPIN", "123456", 300, "4");
            ChannelHeader header = ServiceFixture.NewHeader();
            GetOTPStatusResponseDTO response;
            client.getGenericOTPStatus(ref header, new GetOTPRequsetDTO { CustomerID = "C6107", ModuleKey = "TPIN" }, out response);
            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("4", response.OTPStatusCode);

            header = ServiceFixture.NewHeader();
            // C6199 is never given an OTP, so the test relies on no OTPS row existing for it.
            client.getGenericOTPStatus(ref header, new GetOTPRequsetDTO { CustomerID = "C6199", ModuleKey = "TPIN" }, out response);
            Assert.Equal("OTP0001", header.error.ErrorCode);
        }

        [Fact]
        public void GetCustomerMobile_AnswersNumberAndOperatorOrNotFound()
        {
            ChannelHeader header = ServiceFixture.NewHeader();
            MobileInfo mobile;
            client.GetCustomerMobile(ref header, new GetCustomerMobileRequsetDTO { CustomerID = "C6001" }, out mobile);
            Assert.Equal(OK, header.error.ErrorCode);
            // The number and operator of C6001 as seeded.
            Assert.Equal("60006001", mobile.Number);
            Assert.Equal("Z", mobile.Operator);
            Assert.Equal("GET_CUST_MOBILE", transactionLog(header)["service_code"]);

            header = ServiceFixture.NewHeader();
            client.GetCustomerMobile(ref header, new GetCustomerMobileRequsetDTO { CustomerID = "C6999" }, out mobile);
            // An unknown customer gives OIS0001 here.
            Assert.Equal("OIS0001", header.error.ErrorCode);
        }

        [Fact]
        public void GenerateTPIN_KeepsTheTPINAndRegistersTheCustomer()
        {
            // Both the PIN row and the TPIN are removed so the call starts from nothing.
            TestDb.Execute("NCRODS", "DELETE FROM CUSTOMER_PIN_INFO WHERE IDENTITY_NUMBER = @p0", "C6001");
            TestDb.Execute("AUBOIS", "DELETE FROM TPINS WHERE IDENTITY_NUMBER = @p0", "C6001");
            ChannelHeader header = ServiceFixture.NewHeader();
            // CustomerID carries an account number; the service must resolve it to C6001 before it
            // keeps the TPIN.
            Assert.True(client.GenerateTPIN(ref header, new GenerateTPINRequestDTO { CustomerID = "6001000001", EncryptedPIN = "E6001A", CardNumber = "4000116001000001" }));

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("E6001A", requiredRow("AUBOIS", "SELECT ENCRYPTED_PIN FROM TPINS WHERE IDENTITY_NUMBER = @p0", "C6001")["encrypted_pin"]);
            Dictionary<string, string> pin = pinInfo("C6001");
            // After generation the customer has status 5, customer type 5, PIN type 1 and
            // authorized_by 1.
            Assert.Equal(new[] { "5", "5", "1", "1" }, new[] { pin["customer_status_code"], pin["cust_type_code"], pin["pin_type_code"], pin["authorized_by"] });
            Assert.NotNull(pin["last_pin_generation_date"]);
            Dictionary<string, string> log = transactionLog(header);
            Assert.Equal("GENERATE_TPIN", log["service_code"]);
            Assert.Equal("C6001", log["customer_id"]);
        }

        [Fact]
        public void VerifyTPIN_RightTPINIsVerified()
        {
            // Reset to E6004A because ChangeTPIN changes C6004's TPIN; every test on C6004 resets
            // it first, so the order of the tests doesn't matter.
            keepTpin("C6004", "E6004A");
            ChannelHeader header = ServiceFixture.NewHeader();
            // The TPIN is compared exactly as sent, with the customer given by account number.
            Assert.True(client.VerifyTPIN(ref header, new TPINAuthenticationRequest { CustomerID = "6004000001", EncryptedTPIN = "E6004A" }));
            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("VERIFY_TPIN", transactionLog(header)["service_code"]);
        }

        [Fact]
        public void VerifyTPIN_WrongTPINIsRefused()
        {
            keepTpin("C6004", "E6004A");
            ChannelHeader header = ServiceFixture.NewHeader();
            Assert.False(client.VerifyTPIN(ref header, new TPINAuthenticationRequest { CustomerID = "6004000001", EncryptedTPIN = "E0000X" }));
            Assert.Equal("TPIN0002", header.error.ErrorCode);
        }

        [Fact]
        public void ChangeTPIN_KeepsTheNewTPIN()
        {
            keepTpin("C6004", "E6004A");
            ChannelHeader header = ServiceFixture.NewHeader();
            // Unlike generation and verification, the change is asked by CIF.
            Assert.True(client.ChangeTPIN(ref header, new ChangeTPINRequestDTO { CustomerID = "C6004", NewEncryptedTPIN = "E6004B" }));

            Assert.Equal(OK, header.error.ErrorCode);
            Assert.Equal("E6004B", requiredRow("AUBOIS", "SELECT ENCRYPTED_PIN FROM TPINS WHERE IDENTITY_NUMBER = @p0", "C6004")["encrypted_pin"]);
            Assert.Equal("CHANGE_TPIN", transactionLog(header)["service_code"]);
        }

        [Fact]
        public void GetTPINStatus_AnswersTheStatusOrNotFound()
        {
            keepTpin("C6004", "E6004A");
            ChannelHeader header = ServiceFixture.NewHeader();
            GetTPINStatusResponseDTO response;
            client.GetTPINStatus(ref header, new GetTPINStatusRequestDTO { AccountNumber = "6004000001" }, out response);
            Assert.Equal(OK, header.error.ErrorCode);
            // TPINS stores 'ACTIVE' with code '0'; the service answers the status as "A".
            Assert.Equal(new[] { "C6004", "0", "A" }, new[] { response.CustomerID, response.TPINStatusCode, response.TPINStatus });
            Assert.Equal("6004000001", transactionLog(header)["account_number"]);

            // C6003's TPIN is removed, so the lookup by its account finds nothing.
            TestDb.Execute("AUBOIS", "DELETE FROM TPINS WHERE IDENTITY_NUMBER = @p0", "C6003");
            header = ServiceFixture.NewHeader();
            client.GetTPINStatus(ref header, new GetTPINStatusRequestDTO { AccountNumber = "6003000001" }, out response);
            Assert.Equal("TPIN0001", header.error.ErrorCode);
            // With no TPIN the status code comes back null, along with TPIN0001.
            Assert.Null(response.TPINStatusCode);
        }

        // The identity's only CUSTOMER_PIN_INFO row, with nothing used yet.
        private static void registerPin(string identity, CUST_TYPE custType, PIN_TYPE pinType, string statusCode, string authorizedBy = null)
        {
            // Any earlier row is deleted so the identity has exactly one. The enum values are
            // stored as their numbers in text, and Add must report success, or the test fails
            // here.
            TestDb.Execute("NCRODS", "DELETE FROM CUSTOMER_PIN_INFO WHERE IDENTITY_NUMBER = @p0", identity);
            Assert.True(new CustomerPINInfo
            {
                IDENTITY_NUMBER = identity,
                CUST_TYPE_CODE = ((int)custType).ToString(),
                PIN_TYPE_CODE = ((int)pinType).ToString(),
                CUSTOMER_STATUS_CODE = statusCode,
                AUTHORIZED_BY = authorizedBy
            }.Add());
        }

        // What the OTP stand-in keeps: an OTP expiring in the seconds given.
        private static void keepOtp(string identity, string module, string otp, int expirySeconds, string statusCode)
        {
            // Only the row for this identity and module is replaced. make_interval takes the
            // seconds as a double, hence the cast; a negative value gives an OTP that has already
            // expired.
            TestDb.Execute("AUBOIS", "DELETE FROM OTPS WHERE IDENTITY_NUMBER = @p0 AND MODULE_KEY = @p1", identity, module);
            TestDb.Execute("AUBOIS", "INSERT INTO OTPS (IDENTITY_NUMBER, MODULE_KEY, OTP, EXPIRES_ON, STATUS_CODE) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP + make_interval(secs => @p3), @p4)",
                identity, module, otp, (double)expirySeconds, statusCode);
        }

        // What the TPIN stand-in keeps: an active TPIN.
        private static void keepTpin(string identity, string encryptedPin)
        {
            TestDb.Execute("AUBOIS", "DELETE FROM TPINS WHERE IDENTITY_NUMBER = @p0", identity);
            TestDb.Execute("AUBOIS", "INSERT INTO TPINS (IDENTITY_NUMBER, ENCRYPTED_PIN, STATUS_CODE, STATUS) VALUES (@p0, @p1, '0', 'ACTIVE')", identity, encryptedPin);
        }

        private static Dictionary<string, string> keptOtp(string identity, string module)
        {
            // Fails the test when the identity has no OTP for the module.
            return requiredRow("AUBOIS", "SELECT OTP, STATUS_CODE FROM OTPS WHERE IDENTITY_NUMBER = @p0 AND MODULE_KEY = @p1", identity, module);
        }

        private static Dictionary<string, string> pinInfo(string identity)
        {
            return requiredRow("NCRODS", "SELECT * FROM CUSTOMER_PIN_INFO WHERE IDENTITY_NUMBER = @p0", identity);
        }

        private static Dictionary<string, string> transactionLog(ChannelHeader header)
        {
            // The service logs each call under the header's ReferenceID as NETWORK_MESSAGE_ID; the
            // column names become lower-case keys of the row.
            return requiredRow("NCRODS", "SELECT * FROM TRANSACTION_LOG WHERE NETWORK_MESSAGE_ID = @p0", header.ReferenceID);
        }

        // The first row; fails when there is none.
        private static Dictionary<string, string> requiredRow(string database, string sql, params object[] values)
        {
            // TestDb.Row gives null when no row matches, which the assertion turns into a failure
            // that names the query.
            Dictionary<string, string> found = TestDb.Row(database, sql, values);
            Assert.True(found != null, "No row for " + sql);
            return found;
        }
    }
}
