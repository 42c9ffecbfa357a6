/*
 * Returns the account's standing orders as an array of StandingOrderDetail, each written as an
 * SODetail element by XmlSerializer.
 */
using FENVIVIA.EAI.Entity;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Account
{
    [DataContract]
    public class StandingOrderSummaryResponseDTO
    {
        [DataMember]
        [XmlArrayItem(ElementName = "SODetail")]
        public StandingOrderDetail[] StandingOrders { get; set; }
      
    }
}
