// Stand-in for the FENVIVIA beneficiary management service (IBeneficiaryManagementService): a customer's beneficiary
// accounts by relationship number, type, status and bank (aubois CUSTOMER_BENEFICIARIES); an unknown customer is
// refused.
using System.Linq;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIABeneficiaryManagementService;

namespace ChannelProxy.StandIns
{
    public class BeneficiaryStandIn : IBeneficiaryManagementService
    {
        private const string OK = "0000";
        private const string UnknownCustomer = "BNF0001";

        // The beneficiaries of beneficiary.RELATIONSHIP_NUM with its BENF_TYPE and BENF_STATUS (each when given), at
        // bankID when it is not "".
        public CustomerAccountBeneficiary[] GetCustomerAccountBeneficiary(ref Header header, CustomerAccountBeneficiary beneficiary, string bankID)
        {
            if (header == null)
                header = new Header();
            if (Db.Row("SELECT CIF FROM CUSTOMERS WHERE CIF = @p0", beneficiary.RELATIONSHIP_NUM ?? "") == null)
            {
                header.error = new Error { ErrorCode = UnknownCustomer, ErrorDescription = "Unknown customer [" + beneficiary.RELATIONSHIP_NUM + "]" };
                return null;
            }
            header.error = new Error { ErrorCode = OK, ErrorDescription = "OK" };
            return Db.Rows("SELECT * FROM CUSTOMER_BENEFICIARIES WHERE RELATIONSHIP_NUM = @p0 AND (@p1 = '' OR BENF_TYPE = @p1) "
                + "AND (@p2 = '' OR BENF_STATUS = @p2) AND (@p3 = '' OR BENF_BANK = @p3) ORDER BY ID",
                beneficiary.RELATIONSHIP_NUM, beneficiary.BENF_TYPE ?? "", beneficiary.BENF_STATUS ?? "", bankID ?? "")
                .Select(r => new CustomerAccountBeneficiary
                {
                    RELATIONSHIP_NUM = r["relationship_num"],
                    BENF_TYPE = r["benf_type"],
                    BENF_STATUS = r["benf_status"],
                    BENF_NAME = r["benf_name"],
                    BENF_ACCOUNT_NUMBER = r["benf_account_number"],
                    BENF_BANK = r["benf_bank"],
                    BENF_CURRENCY = r["benf_currency"]
                }).ToArray();
        }
    }
}
