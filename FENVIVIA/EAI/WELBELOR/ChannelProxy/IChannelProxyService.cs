/*
 * Declares the WCF contract that channels call on the proxy, plus the small data-contract type
 * used by the template operation. Almost every operation takes a ChannelHeader by reference and a
 * request DTO. It returns its result through an out parameter, a return value, or only the header.
 * Because the header is passed by ref, it travels in the request and comes back, possibly changed,
 * in the reply. Every operation uses the XmlSerializer, so public fields, properties and XML
 * attributes of the DTOs set their wire shape, not DataContract rules. The contract imposes no
 * order on the calls, and each operation stands on its own.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.CreditCard;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Card.DebitCard;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Exchange;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.FNS;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Loan;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.MobileUpdate;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.TransferPayment;

namespace FENVIVIA.EAI.WELBELOR.ChannelProxy
{
    // The channel proxy's contract: one operation a public method of ChannelProxyService.
    // Mono ignores [XmlSerializerFormat] on the contract, so each operation carries it.
    [ServiceContract]
    public interface IChannelProxyService
    {
        /// <summary>
        /// Takes and returns plain values and has no ChannelHeader, so it exchanges none of the
        /// header information the other operations carry.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        string GetData(int value);

        /// <summary>
        /// Under XmlSerializerFormat, XmlSerializer writes and reads CompositeType from its public
        /// read/write properties, so the [DataMember] and [DataContract] attributes play no part in
        /// this operation.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        CompositeType GetDataUsingDataContract(CompositeType composite);

        /// <summary>
        /// WCF names the message parts after the parameters, so renaming header, Request or
        /// Response here changes the XML element names that clients must send and read.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void MobileUpdate(ref ChannelHeader header, UpdateMobileRequestDTO Request, out UpdateMobileResponseDTO Response);

        [OperationContract]
        [XmlSerializerFormat]
        void PayBill(ref ChannelHeader header, BillPaymentRequestDTO BillPaymentRequest, out BillPaymentResponseDTO BillPaymentResponse);

        /// <summary>
        /// The prepaid card DTOs are written with a partial namespace because
        /// Messaging.DTO.Card.Prepaid is not among the using directives; C# resolves the name by
        /// looking outward through the enclosing namespaces.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void GetPrepaidCardBalance(ref ChannelHeader header, Messaging.DTO.Card.Prepaid.CardBalanceRequestDTO CardBalanceRequest, out Messaging.DTO.Card.Prepaid.CardBalanceResponseDTO CardBalanceResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void CheckCustomerStatus(ref ChannelHeader header, CheckCustomerStatusRequsetDTO CustomerStatusReqDTO, out CheckCustomerStatusResponseDTO CustomerStatusResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void CheckIfCardEligibleForPINGen(ref ChannelHeader header, CardElegibleForPINGenRequsetDTO CardElegibleRequest, out CardElegibleForPINGenResponseDTO CardElegibleResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void UpdatePINInformation(ref ChannelHeader header, CustomerPINInfo PINInfo, UpdateCustomerPINErrorDTO CustomerPINError);

        [OperationContract]
        [XmlSerializerFormat]
        void CheckPINHistory(ref ChannelHeader header, CustomerPINInfo PINInfo, out CheckPINHistoryResponse PINHistoryResponse);

        /// <summary>
        /// The operation name on the wire is the method name, lowercase g included. The out type
        /// comes from the NCROTPManagementService namespace rather than the Messaging DTOs, so a
        /// change to that type also changes this operation's reply.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void getOTPStatus(ref ChannelHeader header, GetOTPRequsetDTO getOTPRequest, out NCROTPManagementService.GetOTPStatusResponseDTO GetOTPStatusResponse);

        /// <summary>
        /// GenerateOTP, VerifyOTP and their generic forms return nothing and have no out parameter,
        /// so the ref header is the only value their replies bring back. CustPINInfo and MobileInfo
        /// travel only in the request.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void GenerateOTP(ref ChannelHeader header, GetOTPRequsetDTO GetOTPRequest, CustomerPINInfo CustPINInfo, MobileInfo MobileInfo);

        [OperationContract]
        [XmlSerializerFormat]
        void VerifyOTP(ref ChannelHeader header, AuthenticateOTPRequsetDTO VerifyOTPRequest, CustomerPINInfo CustPINInfo);

        [OperationContract]
        [XmlSerializerFormat]
        void GenerateGenericOTP(ref ChannelHeader header, GetOTPRequsetDTO GetOTPRequest, CustomerPINInfo CustPINInfo, MobileInfo MobileInfo);

        [OperationContract]
        [XmlSerializerFormat]
        void VerifyGenericOTP(ref ChannelHeader header, AuthenticateOTPRequsetDTO VerifyOTPRequest, CustomerPINInfo CustPINInfo);

        /// <summary>
        /// Shares the out type of getOTPStatus, so the two replies have the same body shape. Only
        /// the operation name, which is case-sensitive on the wire, tells them apart.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void getGenericOTPStatus(ref ChannelHeader header, GetOTPRequsetDTO getOTPRequest, out NCROTPManagementService.GetOTPStatusResponseDTO GetOTPStatusResponse);

        /// <summary>
        /// Its out type MobileInfo is the same type that GenerateOTP and GenerateGenericOTP take as
        /// input.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void GetCustomerMobile(ref ChannelHeader header, GetCustomerMobileRequsetDTO GetCustomerMobile, out MobileInfo MobileInfo);

        /// <summary>
        /// The account, loan, card, exchange and transfer operations that follow all keep the same
        /// shape: ref header, one request DTO in and one response DTO out.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void GetAccountBalance(ref ChannelHeader header, AccountBalanceRequsetDTO AcctBalanceRequest, out AccountBalanceResponseDTO AcctBalanceResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetAccountMiniStmt(ref ChannelHeader header, AccountMiniStatementRequsetDTO AcctMiniStmtRequest, out AccountMiniStatementResponseDTO AcctMiniStmtResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetAccountStatement(ref ChannelHeader header, AccountStatementRequsetDTO AccountStmtRequest, out AccountStatementResponseDTO AccountStmtResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetAccountSummary(ref ChannelHeader header, AccountSummaryRequsetDTO AccountSummaryRequest, out AccountSummaryResponseDTO AccountSummaryResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetAccountDetail(ref ChannelHeader header, AccountDetailRequsetDTO AccountDetailRequest, out AccountDetailResponseDTO AccountDetailResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetCustomerInformation(ref ChannelHeader header, CustomerInformationRequsetDTO CustomerInformationRequest, out CustomerInformationResponseDTO CustomerInformationResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetLoanSummary(ref ChannelHeader header, LoanSummaryRequsetDTO LoanSummaryRequest, out LoanSummaryResponseDTO LoanSummaryResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetLoanPaymentSchedule(ref ChannelHeader header, LoanPaymentScheduleRequsetDTO LoanPayScheduleRequest, out LoanPaymentScheduleResponseDTO LoanPayScheduleResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetStandingOrderSummary(ref ChannelHeader header, StandingOrderSummaryRequsetDTO SOSummaryRequest, out StandingOrderSummaryResponseDTO SOSummaryResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetCreditCardSummary(ref ChannelHeader header, CreditCardSummaryRequsetDTO CreditCardSummaryRequest, out CreditCardSummaryResponseDTO CreditCardSummaryResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetCCPreviousStatement(ref ChannelHeader header, CCPreviousStatementRequsetDTO CCPreviousStmtRequest, out CCPreviousStatementResponseDTO CCPreviousStatementResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetCCCurrentStatement(ref ChannelHeader header, CCCurrentStatementRequsetDTO CCCurrentStmtRequest, out CCCurrentStatementResponseDTO CCCurrentStatementResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetPPCurrentStatement(ref ChannelHeader header, PPCurrentStatementRequsetDTO PPCurrentStmtRequest, out PPCurrentStatementResponseDTO PPCurrentStatementResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetDebitCardSummary(ref ChannelHeader header, DebitCardSummaryRequsetDTO DebitCardSummaryRequest, out DebitCardSummaryResponseDTO DebitCardSummaryResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void StopDebitCard(ref ChannelHeader header, StopDebitCardRequsetDTO StopDebitCardRequest, out StopDebitCardResponseDTO StopDCResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetExchangeRates(ref ChannelHeader header, ExchangeRateRequsetDTO ExchangeRateRequest, out ExchangeRateResponseDTO ExchangeRateResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetCustomerProductInformation(ref ChannelHeader header, CustomerProductInfoRequsetDTO CustProductInfoRequest, out CustomerProductInfoResponseDTO CustProductInfoResponse);

        /// <summary>
        /// Uses the same request and response types as GetCustomerProductInformation, and also
        /// takes cardNo and returns a string. WCF builds the request from header,
        /// CustProductInfoRequest and cardNo in that order, whatever the position of the out
        /// parameter. The reply carries the returned string, then the header, then
        /// CustProductInfoResponse.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        string GetCustomerCards(ref ChannelHeader header, CustomerProductInfoRequsetDTO CustProductInfoRequest, out CustomerProductInfoResponseDTO CustProductInfoResponse, string cardNo);

        [OperationContract]
        [XmlSerializerFormat]
        void ValidateFundsTransfer(ref ChannelHeader header, ValidateFundsTransferRequestDTO ValidateFundsTransferRequest, out ValidateFundsTransferResponseDTO ValFundsTransferResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void ExecuteFundsTransfer(ref ChannelHeader header, FundsTransferRequestDTO FundsTransferRequest, out FundsTransferResponseDTO FundsTransferResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void ValidateBillsPayment(ref ChannelHeader header, ValidateBillsPaymentRequestDTO ValidateBillsPaymentRequest, out ValidateBillsPaymentResponseDTO ValBillsPaymentResponse);

        /// <summary>
        /// Sign-on and sign-off have no out parameter and return nothing, so the caller learns the
        /// outcome only from the header that comes back.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void DoFNSUserSignOn(ref ChannelHeader header, FNSUserSignOnRequestDTO FNSUserSignOnRequest);

        [OperationContract]
        [XmlSerializerFormat]
        void DoFNSUserSignOff(ref ChannelHeader header, FNSUserSignOffRequestDTO FNSUserSignOffRequest);

        [OperationContract]
        [XmlSerializerFormat]
        void GetMinistrySalary(ref ChannelHeader header, MinistrySalaryRequsetDTO MinistrySalaryRequest, out MinistrySalaryResponseDTO MinistryResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetWaqalaRates(ref ChannelHeader header, Messaging.DTO.Waqala.WaqalaRateRequestDTO WaqalaRateRequest, out Messaging.DTO.Waqala.WaqalaRateResponseDTO WaqalaRateResponse);

        /// <summary>
        /// GenerateTPIN, VerifyTPIN and ChangeTPIN send their bool result as the return value of
        /// the reply, next to the returned header. Their DTOs come from Messaging.DTO.TPIN, which
        /// is named in place rather than imported.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        bool GenerateTPIN(ref ChannelHeader header, Messaging.DTO.TPIN.GenerateTPINRequestDTO genTPINRequestDTO);

        [OperationContract]
        [XmlSerializerFormat]
        bool VerifyTPIN(ref ChannelHeader header, Messaging.DTO.TPIN.TPINAuthenticationRequest TPINAuthReqDTO);

        [OperationContract]
        [XmlSerializerFormat]
        bool ChangeTPIN(ref ChannelHeader header, Messaging.DTO.TPIN.ChangeTPINRequestDTO changeTPINRequestDTO);

        [OperationContract]
        [XmlSerializerFormat]
        void GetTPINStatus(ref ChannelHeader header, Messaging.DTO.TPIN.GetTPINStatusRequestDTO checkTPINStatusReqDTO, out Messaging.DTO.TPIN.GetTPINStatusResponseDTO TPINStatusResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetAccountBeneficiaries(ref ChannelHeader header, Messaging.DTO.Beneficiary.GetAccountBenficiaryRequestDTO GetAcctBenfRequest, out Messaging.DTO.Beneficiary.GetAccountBenficiaryResponseDTO GetAcctBenfResponse);

        [OperationContract]
        [XmlSerializerFormat]
        void GetCustomerLimits(ref ChannelHeader header, GetCustomerLimitsRequestDTO GetCustLimitRequest, out GetCustomerLimitsResponseDTO GetCustLimitResponse);

        /// <summary>
        /// Reuses the request and response DTOs of GetAccountDetail and adds a second out value.
        /// That value is of type FENVIVIA.EAI.Entity.Customer, from a namespace other than the
        /// WELBELOR Entity one imported at the top. Both out values arrive in one reply after the
        /// header.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void GetNXPCustomerProfile(ref ChannelHeader header, AccountDetailRequsetDTO AccountDetailRequest, out AccountDetailResponseDTO AccountDetailResponse, out FENVIVIA.EAI.Entity.Customer CustomerInfo);

        /// <summary>
        /// The SMS DTOs sit in Messaging.DTO.SendMobileSMS, which is named here rather than
        /// imported.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        void SendAUBSMS(ref ChannelHeader header, Messaging.DTO.SendMobileSMS.SendSMSRequestDTO SendSMSRequest, out Messaging.DTO.SendMobileSMS.SendSMSResponseDTO SendSMSResponse);

        /// <summary>
        /// Has no parameters and no header. Its wire name is the lowercase method name.
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat]
        string keepAlive();
    }

    // Composite type of the WCF service template (used by GetDataUsingDataContract).
    [DataContract]
    public class CompositeType
    {
        /// <summary>
        /// XmlSerializer creates CompositeType through its parameterless constructor, so an element
        /// missing from a request leaves these initial values in place: BoolValue true, StringValue
        /// "Hello " with its trailing space.
        /// </summary>
        bool boolValue = true;
        string stringValue = "Hello ";

        [DataMember]
        public bool BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }

        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }
    }
}
