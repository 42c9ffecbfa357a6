// Stand-in for the WELBELOR bus, the card bill payment (BILL_PAYMENT_RQ): pays the payee's credit card (the balance
// owed goes down) or prepaid card (the loaded balance goes up) from an account (aubois CARDS, ACCOUNTS,
// ACCOUNT_TRANSACTIONS); refuses an unknown card or account, or an account that cannot pay.
using System.Collections.Generic;
using FENVIVIA.EAI.WELBELOR.Messaging.BillPayment;

namespace ChannelProxy.StandIns
{
    public partial class BusStandIn
    {
        private const string BillPaymentOK = "00000";
        private const string BillPaymentUnknownCard = "BPY0001";
        private const string BillPaymentInsufficientBalance = "BPY0002";

        private string BILL_PAYMENT_RQ(string requestXml)
        {
            WELBELOR_MESSAGE message = read<WELBELOR_MESSAGE>(requestXml);
            BillPaymentRequestHeader header = message.requestMessage.requestHeader;
            Return result = new Return { Code = BillPaymentOK, Desc = "OK" };
            BILL_PAYMENT_RS response = null;
            try
            {
                response = payCard(message.requestMessage.requestBody.sendRequest);
            }
            catch (BackEndError error)
            {
                result = new Return { Code = error.Code, Desc = error.Message };
            }
            return write(new WELBELOR_MESSAGE
            {
                responseMessage = new RESPONSE_MESSAGE
                {
                    responseHeader = new BillPaymentResponseHeader
                    {
                        MsgType = "RS", ReqID = header.ReqID, ChSysID = header.ChSysID, FuncID = header.FuncID, UserID = header.UserID,
                        TxnRef = header.TxnRef, TxnDate = header.TxnDate, TxnStatus = header.TxnStatus, SessLang = header.SessLang, Return = result
                    },
                    responseBody = new ResponseBody { getResponse = response }
                }
            });
        }

        // SubscriptionNumber is the card number as the channel proxy masks it (X for the hidden digits).
        private static BILL_PAYMENT_RS payCard(BILL_PAYMENT_RQ request)
        {
            Dictionary<string, string> card = Db.Row("SELECT CARD_NUMBER, CURRENCY FROM CARDS WHERE CARD_NUMBER LIKE @p0 AND CIF = @p1 AND CARD_TYPE = @p2",
                (request.SubscriptionNumber ?? "").Replace('X', '_'), request.PayeeId ?? "", request.Company == "PREPAID_CARD" ? "PREPAID" : "CREDIT");
            if (card == null)
                throw new BackEndError(BillPaymentUnknownCard, "Unknown card [" + request.SubscriptionNumber + "]");
            Dictionary<string, string> account = OisFnsStandIn.MoneyAccount(request.FromAcc == null ? "" : request.FromAcc.No);
            decimal fromAmount = OisFnsStandIn.MoneyConvert(OisFnsStandIn.MoneyAmount(request.FromAccAmt), request.FromAccCcyCode, account["currency"]);
            decimal charges = OisFnsStandIn.MoneyConvert(OisFnsStandIn.MoneyAmount(request.CrgAmt, true), request.CrgCcy, account["currency"]);
            decimal paid = OisFnsStandIn.MoneyConvert(OisFnsStandIn.MoneyAmount(request.BillInfo == null ? "" : request.BillInfo.Amt),
                request.BillInfo.CcyCode, card["currency"]);

            // One statement: the card only after the account was debited.
            Dictionary<string, string> posted = Db.Row(
                "WITH debit AS (UPDATE ACCOUNTS SET BALANCE = BALANCE - @p1 WHERE ACCOUNT_NUMBER = @p0 AND BALANCE - BLOCKED_AMOUNT >= @p1 RETURNING BALANCE), "
                + "card AS (UPDATE CARDS SET BALANCE = BALANCE + CASE WHEN CARD_TYPE = 'PREPAID' THEN @p3 ELSE -@p3 END "
                + "WHERE CARD_NUMBER = @p2 AND EXISTS (SELECT 1 FROM debit) RETURNING CARD_NUMBER), "
                + "posted AS (INSERT INTO ACCOUNT_TRANSACTIONS (ACCOUNT_NUMBER, TRAN_DATE, AMOUNT, DESCRIPTION) "
                + "SELECT @p0, CURRENT_DATE, -@p1, @p4 FROM debit RETURNING ID) "
                + "SELECT d.BALANCE, p.ID FROM debit d, posted p, card c",
                account["account_number"], fromAmount + charges, card["card_number"], paid, "CARD PAYMENT " + request.SubscriptionNumber);
            if (posted == null)
                throw new BackEndError(BillPaymentInsufficientBalance, "Insufficient balance in account " + account["account_number"]);

            return new BILL_PAYMENT_RS
            {
                SubscriptionNumber = request.SubscriptionNumber,
                RefNo = posted["id"],
                FromAcc = new FromAccRes { No = account["account_number"], Amt = OisFnsStandIn.MoneyText(fromAmount), CcyCode = account["currency"] },
                Cr = new Cr { Amt = OisFnsStandIn.MoneyText(paid), CcyCode = card["currency"] },
                Crg = new Crg { Amt = OisFnsStandIn.MoneyText(charges), CcyCode = account["currency"] }
            };
        }
    }
}
