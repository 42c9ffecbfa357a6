// Stand-in for OIS, the bank's back office: the product inquiries (loans and their payment schedules, standing orders,
// exchange rates, a customer's products, the ministries paying salaries), answered from the aubois data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Customer;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Exchange;
using FENVIVIA.EAI.WELBELOR.Messaging.DTO.Loan;

namespace ChannelProxy.StandIns
{
    public static partial class OisFnsStandIn
    {
        // The loans repaid from IntAccountNumber, each summed up from its schedule as of today.
        static void GET_LOAN_SUMMARY(XElement request, XElement reply)
        {
            string account = inquiryAccount(request)["account_number"];
            reply.Add(productList("IntLoans", "Loan", typeof(LoanDetail), Db.Rows(
                @"SELECT l.CONTRACT_REF AS ContractReferenceNumber, l.AMOUNT AS Amount,
                         coalesce(sum(s.DUE_AMOUNT) FILTER (WHERE s.COMPONENT = 'PRINCIPAL' AND s.PAID_DATE IS NULL), 0.000) AS OutstandingAmount,
                         coalesce(sum(s.DUE_AMOUNT) FILTER (WHERE s.PAID_DATE IS NULL AND s.DUE_DATE < CURRENT_DATE), 0.000) AS PastDueAmount,
                         l.INSTALLMENTS AS NoofInstallments,
                         count(DISTINCT s.DUE_DATE) FILTER (WHERE s.PAID_DATE IS NOT NULL) AS NoofInstallmentsRePaid,
                         count(DISTINCT s.DUE_DATE) FILTER (WHERE s.PAID_DATE IS NULL AND s.DUE_DATE < CURRENT_DATE) AS NoofInstallmentsPastDue,
                         l.INTEREST_RATE AS GrantedatInterestRate, to_char(l.VALUE_DATE, 'YYYY-MM-DD') AS ValueDate,
                         to_char(max(s.DUE_DATE), 'YYYY-MM-DD') AS MaturityDate,
                         sum(s.DUE_AMOUNT) FILTER (WHERE s.DUE_DATE = n.DUE_DATE) AS NextInstallmentAmount,
                         to_char(n.DUE_DATE, 'YYYY-MM-DD') AS NextInstallmentDate,
                         coalesce(sum(s.DUE_AMOUNT) FILTER (WHERE s.COMPONENT = 'INTEREST' AND s.PAID_DATE IS NULL AND s.DUE_DATE < CURRENT_DATE), 0.000) AS PastdueInterest,
                         sum(s.DUE_AMOUNT) FILTER (WHERE s.COMPONENT = 'INTEREST') AS TotalInterest,
                         l.LOAN_TYPE AS LoanType, l.LOAN_SUB_TYPE AS LoanSubType
                  FROM LOANS l
                  JOIN LOAN_SCHEDULE s ON s.CONTRACT_REF = l.CONTRACT_REF
                  LEFT JOIN LATERAL (SELECT min(DUE_DATE) AS DUE_DATE FROM LOAN_SCHEDULE
                                     WHERE CONTRACT_REF = l.CONTRACT_REF AND DUE_DATE >= CURRENT_DATE) n ON true
                  WHERE l.ACCOUNT_NUMBER = @p0
                  GROUP BY l.CONTRACT_REF, n.DUE_DATE
                  ORDER BY l.CONTRACT_REF", account)));
        }

        // The schedule of the loan IntContractReferenceNumber, one Payment per installment and component.
        static void GET_LOAN_PAYMENT_SCHEDULE(XElement request, XElement reply)
        {
            Dictionary<string, string> loan = Db.Row("SELECT CONTRACT_REF FROM LOANS WHERE CONTRACT_REF = @p0", field(request, "IntContractReferenceNumber"));
            if (loan == null)
                throw new BackEndError("OIS0005", "Loan contract not found");
            reply.Add(new XElement("IntContractReferenceNumber", loan["contract_ref"]),
                productList("IntPaymentSchedule", "Payment", typeof(PaymentRecord), Db.Rows(
                    @"SELECT to_char(DUE_DATE, 'YYYY-MM-DD') AS DueDate, DUE_AMOUNT AS DueAmount, COMPONENT AS Component,
                             to_char(PAID_DATE, 'YYYY-MM-DD') AS PaidDate, PAID_AMOUNT AS PaidAmount
                      FROM LOAN_SCHEDULE WHERE CONTRACT_REF = @p0 ORDER BY DUE_DATE, COMPONENT DESC", loan["contract_ref"])));
        }

        // The standing orders from IntAccountNumber with their next payment date (none after the end date).
        static void GET_SO_SUMMARY(XElement request, XElement reply)
        {
            string account = inquiryAccount(request)["account_number"];
            reply.Add(productList("IntStandingOrders", "SODetail", typeof(StandingOrderDetail), Db.Rows(
                @"SELECT CURRENCY AS Currency, TO_ACCOUNT AS ToAccount,
                         to_char((SELECT min(d) FROM generate_series(FIRST_PAYMENT_DATE, END_DATE,
                                      CASE FREQUENCY WHEN 'WEEKLY' THEN interval '7 days' WHEN 'QUARTERLY' THEN interval '3 months'
                                      ELSE interval '1 month' END) AS d
                                  WHERE d >= CURRENT_DATE), 'YYYY-MM-DD') AS NextPaymentDate,
                         INITIAL_AMOUNT AS InitialAmount, TRANSFER_AMOUNT AS TransferAmount, LAST_AMOUNT AS LastAmount,
                         FREQUENCY AS PaymentFrequency, to_char(ORDER_DATE, 'YYYY-MM-DD') AS OrderDate,
                         to_char(END_DATE, 'YYYY-MM-DD') AS EndDate, FROM_COMMENT AS FromComment, TO_COMMENT AS ToComment
                  FROM STANDING_ORDERS WHERE ACCOUNT_NUMBER = @p0 ORDER BY ID", account)));
        }

        // Every currency's rates in KWD, with what one KWD and one USD (sold to the bank) buy of it.
        static void GET_EXCHANGE_RATES(XElement request, XElement reply)
        {
            reply.Add(productList("IntRates", "Rate", typeof(RateRecord), Db.Rows(
                @"SELECT r.CURRENCY_CODE AS CurrencyCode, r.DESC_EN AS CurrencyDescEng,
                         r.TRANSFER_BUY AS TransferCustomerBuyRate, r.TRANSFER_SELL AS TransferCustomerSellRate,
                         r.CASH_BUY AS CashCustomerBuyRate, r.CASH_SELL AS CashCustomerSellRate,
                         r.STAFF_BUY AS TransferStaffBuyRate, r.STAFF_SELL AS TransferStaffSellRate,
                         round(1 / r.TRANSFER_SELL, 4) AS OneKDbuys, round(u.TRANSFER_BUY / r.TRANSFER_SELL, 4) AS OneUSDbuys
                  FROM EXCHANGE_RATES r JOIN EXCHANGE_RATES u ON u.CURRENCY_CODE = @p0
                  ORDER BY r.CURRENCY_CODE", "USD")));
        }

        // The holder of IntAccountNumber and all its products: accounts, cards and loans.
        static void GET_CUSTOMER_PRODUCT_INFO(XElement request, XElement reply)
        {
            Dictionary<string, string> customer = inquiryAccount(request);
            reply.Add(new XElement("IntCIFNumber", customer["cif"]), new XElement("IntName", customer["name_en"]),
                new XElement("IntMarketSegment", customer["market_segment_code"]),
                productList("IntInstruments", "Instrument", typeof(ProductInfo), Db.Rows(
                    @"SELECT 'ACCOUNT' AS Category, ACCOUNT_NUMBER AS Number, ACCOUNT_TYPE AS Type, CURRENCY AS Currency FROM ACCOUNTS WHERE CIF = @p0
                      UNION ALL SELECT 'CARD', CARD_NUMBER, CARD_TYPE, CURRENCY FROM CARDS WHERE CIF = @p0
                      UNION ALL SELECT 'LOAN', CONTRACT_REF, LOAN_TYPE, CURRENCY FROM LOANS WHERE CIF = @p0
                      ORDER BY 1, 2", customer["cif"])));
        }

        static void GET_MINISTRY_SALARIES(XElement request, XElement reply)
        {
            reply.Add(productList("IntMinistries", "Ministry", typeof(MinistrySalaryInfo),
                Db.Rows("SELECT MINISTRY_CODE AS MinistryCode, NAME_EN AS MinistryName FROM MINISTRIES ORDER BY MINISTRY_CODE")));
        }

        // <listName> with one <itemName> per row; its children are the row's columns named like itemType's properties.
        private static XElement productList(string listName, string itemName, Type itemType, List<Dictionary<string, string>> rows)
        {
            return new XElement(listName, rows.Select(row => new XElement(itemName,
                itemType.GetProperties().Where(p => row.ContainsKey(p.Name.ToLowerInvariant()))
                    .Select(p => new XElement(p.Name, row[p.Name.ToLowerInvariant()])))));
        }
    }
}
