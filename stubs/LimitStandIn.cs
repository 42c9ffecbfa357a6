// Stand-in for the FENVIVIA limit management service (ILimitManagementService): the limit of a market segment for a
// service key (aubois SEGMENT_LIMITS) and the amount each customer has used of it (CUSTOMER_LIMIT_USAGE). Only the
// calls the channel proxy makes are answered.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.Entity.Limit;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService;

namespace ChannelProxy.StandIns
{
    public class LimitStandIn : ILimitManagementService
    {
        private const string OK = "0000";
        private const string LimitExceeded = "LMT0001";
        private const string NoLimit = "LMT0002";
        private const string InvalidAmount = "LMT0003";

        // Refuses an amount above what is left of the customer's limit for the service.
        public bool VerifyCustomerLimit(ref Header header, Customer CustomerInfo, string Amount, limitServiceKeyIdentifier ServiceKeyIdentifier)
        {
            decimal amount;
            if (!decimal.TryParse(Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                return answer(ref header, InvalidAmount, "Invalid amount [" + Amount + "]");
            CustomerLimit limit = limits(CustomerInfo.RelationshipNum, CustomerInfo.CustomerTypeCode, ServiceKeyIdentifier.ToString()).FirstOrDefault();
            if (limit == null)
                return answer(ref header, NoLimit, "No " + ServiceKeyIdentifier + " limit for market segment [" + CustomerInfo.CustomerTypeCode + "]");
            if (amount > decimal.Parse(limit.AVAILABLE_AMOUNT, CultureInfo.InvariantCulture))
                return answer(ref header, LimitExceeded, "Amount exceeds the available " + ServiceKeyIdentifier + " limit " + limit.AVAILABLE_AMOUNT);
            return answer(ref header, OK, "OK");
        }

        // Adds the amount to what the customer has used of the service's limit.
        public bool UpdateCustomerLimit(ref Header header, string RelationShipNumber, string Amount, limitServiceKeyIdentifier ServiceKeyIdentifier)
        {
            decimal amount;
            if (!decimal.TryParse(Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                return answer(ref header, InvalidAmount, "Invalid amount [" + Amount + "]");
            Db.Execute("INSERT INTO CUSTOMER_LIMIT_USAGE VALUES (@p0, @p1, @p2) ON CONFLICT (RELATIONSHIP_NUM, SERVICE_KEY) "
                + "DO UPDATE SET USED_AMOUNT = CUSTOMER_LIMIT_USAGE.USED_AMOUNT + EXCLUDED.USED_AMOUNT", RelationShipNumber, ServiceKeyIdentifier.ToString(), amount);
            return answer(ref header, OK, "OK");
        }

        // Limit, used and available amount of each service of the customer's market segment.
        public void GetCalculatedCustomerLimit(ref Header header, out CustomerLimit[] CustomerLimits, Customer CustomerInfo, CustomerLimit customerLimit)
        {
            CustomerLimits = limits(CustomerInfo.RelationshipNum, CustomerInfo.CustomerTypeCode, "");
            if (CustomerLimits.Length == 0)
                answer(ref header, NoLimit, "No limits for market segment [" + CustomerInfo.CustomerTypeCode + "]");
            else
                answer(ref header, OK, "OK");
        }

        private static CustomerLimit[] limits(string relationshipNumber, string marketSegment, string serviceKey)
        {
            List<Dictionary<string, string>> rows = Db.Rows("SELECT l.MARKET_SEGMENT_CODE, l.SERVICE_KEY, l.LIMIT_AMOUNT, COALESCE(u.USED_AMOUNT, 0) AS USED_AMOUNT, "
                + "GREATEST(l.LIMIT_AMOUNT - COALESCE(u.USED_AMOUNT, 0), 0) AS AVAILABLE_AMOUNT FROM SEGMENT_LIMITS l "
                + "LEFT JOIN CUSTOMER_LIMIT_USAGE u ON u.SERVICE_KEY = l.SERVICE_KEY AND u.RELATIONSHIP_NUM = @p0 "
                + "WHERE l.MARKET_SEGMENT_CODE = @p1 AND (@p2 = '' OR l.SERVICE_KEY = @p2) ORDER BY l.SERVICE_KEY",
                relationshipNumber ?? "", marketSegment ?? "", serviceKey);
            return rows.Select(r => new CustomerLimit
            {
                RELATIONSHIP_NUM = relationshipNumber,
                MARKET_SEGMENT_CODE = r["market_segment_code"],
                SERVICE_KEY = r["service_key"],
                LIMIT_AMOUNT = r["limit_amount"],
                USED_AMOUNT = r["used_amount"],
                AVAILABLE_AMOUNT = r["available_amount"]
            }).ToArray();
        }

        private static bool answer(ref Header header, string code, string description)
        {
            if (header == null)
                header = new Header();
            header.error = new Error { ErrorCode = code, ErrorDescription = description };
            return code == OK;
        }

        // The rest of the contract: the channel proxy does not call it.
        private static FaultException notCalled()
        {
            return new FaultException("The limit stand-in answers only the calls of the channel proxy");
        }

        public string GetData(int value) { throw notCalled(); }
        public CompositeType GetDataUsingDataContract(CompositeType composite) { throw notCalled(); }
        public void GetCustomerLimit(ref Header header, out CustomerLimit[] CustomerLimits, CustomerLimit customerLimit) { throw notCalled(); }
        public CustomerLimitProfile[] GetCustomerLimitProfile(ref Header header, CustomerLimitProfile customerLimitProfile) { throw notCalled(); }
        public bool AddCustomerLimitProfile(ref Header header, CustomerLimitProfile customerLimitProfile) { throw notCalled(); }
        public bool UpdateCustomerLimitProfile(ref Header header, CustomerLimitProfile customerLimitProfile) { throw notCalled(); }
        public bool DeleteCustomerLimitProfile(ref Header header, CustomerLimitProfile customerLimitProfile) { throw notCalled(); }
        public LimitProfile[] GetLimitProfile(ref Header header, LimitProfile limitProfile) { throw notCalled(); }
        public bool AddLimitProfile(ref Header header, LimitProfile limitProfile) { throw notCalled(); }
        public bool UpdateLimitProfile(ref Header header, LimitProfile limitProfile) { throw notCalled(); }
        public bool linkCustomerToProfile(ref Header header, Customer CustomerInfo, string limitProfileID) { throw notCalled(); }
    }
}
