// Stand-in for the WELBELOR bus's customer update, SMS and card summary functions (CUST_UPDATE_DET_RQ, SEND_SMS_RQ,
// CC_SUMMARY_RQ), answered from the aubois data: CUSTOMERS, SENT_SMS (stubs/db/aubois-bus.sql) and CARDS.
using System.Linq;
using CCInquiry = FENVIVIA.EAI.WELBELOR.Messaging.CCInquiry;
using MobileUpdate = FENVIVIA.EAI.WELBELOR.Messaging.MobileUpdate;
using SMS = FENVIVIA.EAI.WELBELOR.Messaging.SMS;

namespace ChannelProxy.StandIns
{
    public partial class BusStandIn
    {
        // The customer's new mobile number and operator; an unknown customer is refused.
        private string CUST_UPDATE_DET_RQ(string requestXml)
        {
            MobileUpdate.REQUEST_MESSAGE request = read<MobileUpdate.WELBELOR_MESSAGE>(requestXml).requestMessage;
            MobileUpdate.customer customer = request.requestBody.sendRequest.Customer;
            bool updated = Db.Execute("UPDATE CUSTOMERS SET MOBILE_NO = @p0, MOBILE_OPERATOR = @p1 WHERE CIF = @p2",
                customer.Mobile, customer.Provider, request.requestHeader.CustID);
            MobileUpdate.Return result = updated ? new MobileUpdate.Return { Code = OisFnsStandIn.OK, Desc = "OK" }
                : new MobileUpdate.Return { Code = "CUS0001", Desc = "Customer not found" };
            return write(new MobileUpdate.WELBELOR_MESSAGE
            {
                responseMessage = new MobileUpdate.RESPONSE_MESSAGE { responseHeader = new MobileUpdate.WELBELORResponseHeader { Return = result } }
            });
        }

        // Records the SMS in SENT_SMS; one without a destination is refused.
        private string SEND_SMS_RQ(string requestXml)
        {
            SMS.SEND_SMS_RQ sms = read<SMS.WELBELOR_MESSAGE>(requestXml).requestMessage.requestBody.sendSMSRequest;
            bool sent = !string.IsNullOrEmpty(sms.ToAddr)
                && Db.Execute("INSERT INTO SENT_SMS (TO_ADDR, BODY, LOCALE) VALUES (@p0, @p1, @p2)", sms.ToAddr, sms.Body, sms.Locale);
            SMS.Return result = sent ? new SMS.Return { Code = OisFnsStandIn.OK, Desc = "OK" }
                : new SMS.Return { Code = "SMS0001", Desc = "No destination address" };
            return write(new SMS.WELBELOR_MESSAGE
            {
                responseMessage = new SMS.RESPONSE_MESSAGE { responseHeader = new SMS.WELBELORHeader { Return = result } }
            });
        }

        // The credit and prepaid cards of the customer in the header's CustID; an unknown customer is refused.
        // A credit card's BALANCE is what is owed, a prepaid card's what is loaded.
        private string CC_SUMMARY_RQ(string requestXml)
        {
            string cif = read<CCInquiry.WELBELOR_MESSAGE>(requestXml).requestMessage.requestHeader.CustID;
            CCInquiry.RESPONSE_MESSAGE response = new CCInquiry.RESPONSE_MESSAGE { responseHeader = new CCInquiry.BillPaymentResponseHeader() };
            if (Db.Row("SELECT CIF FROM CUSTOMERS WHERE CIF = @p0", cif) == null)
            {
                response.responseHeader.Return = new CCInquiry.Return { Code = "CUS0001", Desc = "Customer not found" };
                return write(new CCInquiry.WELBELOR_MESSAGE { responseMessage = response });
            }
            CCInquiry.Card[] cards = Db.Rows("SELECT CARD_NUMBER, HOLDER_NAME, CARD_TYPE, CURRENCY, CREDIT_LIMIT, STATUS, MIN_DUE, BALANCE, "
                + "CASE WHEN CARD_TYPE = 'CREDIT' THEN BALANCE END AS AMT_UTIL, "
                + "CASE WHEN CARD_TYPE = 'PREPAID' THEN BALANCE ELSE CREDIT_LIMIT - BALANCE END AS AVAIL_BAL "
                + "FROM CARDS WHERE CIF = @p0 AND CARD_TYPE IN ('CREDIT', 'PREPAID') ORDER BY CARD_NUMBER", cif)
                .Select(r => new CCInquiry.Card
                {
                    No = r["card_number"], HolderName = r["holder_name"], Type = r["card_type"], CcyCode = r["currency"],
                    Lmt = r["credit_limit"], AmtUtil = r["amt_util"], AvailBal = r["avail_bal"], OsBal = r["balance"],
                    MinAmtDue = r["min_due"], Status = r["status"]
                }).ToArray();
            response.responseHeader.Return = new CCInquiry.Return { Code = OisFnsStandIn.OK, Desc = "OK" };
            response.responseBody = new CCInquiry.ResponseBody { getResponse = new CCInquiry.CC_SUMMARY_RS { Count = cards.Length.ToString(), Card = cards } };
            return write(new CCInquiry.WELBELOR_MESSAGE { responseMessage = response });
        }
    }
}
