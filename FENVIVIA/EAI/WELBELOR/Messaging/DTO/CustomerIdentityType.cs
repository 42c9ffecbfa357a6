/*
 * Names kinds of customer identifier, and AccountNumber and ACCOUNT_NUMBER are distinct members
 * that serialize under different names.
 */
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO
{
    public enum CustomerIdentityType
    {
        CustomerID,
        AccountNumber,
        CreditCard,
        DebitCard,
        CIF,
        ACCOUNT_NUMBER,
        CARD_NUMBER
    }
}
