// Stand-in for OIS, the customer lookups behind the channel proxy's validateAccountNumberHelper (VALIDATE_ACCOUNT) and
// validateCardForTPINHelper (VALIDATE_CARD): the holder's CIF, retail/corporate flag (R/C), remedial flag (N/L) and the
// account's joint flag (Y/N), from the aubois CUSTOMERS, ACCOUNTS and CARDS.
using System.Collections.Generic;
using System.Xml.Linq;

namespace ChannelProxy.StandIns
{
    public static partial class OisFnsStandIn
    {
        static void VALIDATE_ACCOUNT(XElement request, XElement reply)
        {
            addHolder(reply, Db.Row("SELECT c.CIF, c.RETAIL_CORPORATE_FLAG, c.REMEDIAL_FLAG, a.JOINT_FLAG FROM ACCOUNTS a JOIN CUSTOMERS c ON c.CIF = a.CIF WHERE a.ACCOUNT_NUMBER = @p0",
                field(request, "IntAccountNumber")), "OIS0002", "Account not found");
        }

        // A card without an account (credit, prepaid) is not joint.
        static void VALIDATE_CARD(XElement request, XElement reply)
        {
            addHolder(reply, Db.Row("SELECT c.CIF, c.RETAIL_CORPORATE_FLAG, c.REMEDIAL_FLAG, COALESCE(a.JOINT_FLAG, 'N') AS JOINT_FLAG FROM CARDS k JOIN CUSTOMERS c ON c.CIF = k.CIF LEFT JOIN ACCOUNTS a ON a.ACCOUNT_NUMBER = k.ACCOUNT_NUMBER WHERE k.CARD_NUMBER = @p0",
                field(request, "IntCardNumber")), "OIS0003", "Card not found");
        }

        private static void addHolder(XElement reply, Dictionary<string, string> holder, string notFoundCode, string notFoundDesc)
        {
            if (holder == null)
                throw new BackEndError(notFoundCode, notFoundDesc);
            reply.Add(new XElement("IntCIFNumber", holder["cif"]),
                new XElement("IntRetailCorporateFlag", holder["retail_corporate_flag"]),
                new XElement("IntRemedialFlag", holder["remedial_flag"]),
                new XElement("IntJointAccountFlag", holder["joint_flag"]));
        }
    }
}
