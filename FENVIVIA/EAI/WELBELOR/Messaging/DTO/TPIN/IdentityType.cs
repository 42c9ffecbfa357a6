/*
 * Names kinds of identifier, with Card as a member separate from CreditCard and DebitCard.
 */
using FENVIVIA.EAI.WELBELOR.Messaging.DTO;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.TPIN
{
    public enum IdentityType
    {
        CustomerID,
        AccountNumber,
        CreditCard,
        DebitCard,
        Card
    }
}
