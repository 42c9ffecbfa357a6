/*
 * Returns the exchange rate table as an array of RateRecord, each tagged with a currency code and
 * written as a Rate element under XmlSerializer.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging.DTO.Exchange
{
    [DataContract]
    public class ExchangeRateResponseDTO
    {
        [DataMember]
        [XmlArrayItem(ElementName = "Rate")]
        public RateRecord[] Rates { get; set; }
    }

    /// <summary>
    /// Each record holds buy and sell rates for transfer and cash customers and for staff
    /// transfers, plus OneKDbuys and OneUSDbuys, all as strings, so callers must parse them before
    /// any conversion.
    /// </summary>
    [DataContract]
    public class RateRecord
    {
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public string CurrencyDescEng { get; set; }
        [DataMember]
        public string CurrencyDescArb { get; set; }
        [DataMember]
        public string TransferCustomerBuyRate { get; set; }
        [DataMember]
        public string TransferCustomerSellRate { get; set; }
        [DataMember]
        public string CashCustomerBuyRate { get; set; }
        [DataMember]
        public string CashCustomerSellRate { get; set; }
        [DataMember]
        public string TransferStaffBuyRate { get; set; }
        [DataMember]
        public string TransferStaffSellRate { get; set; }
        [DataMember]
        public string OneKDbuys { get; set; }
        [DataMember]
        public string OneUSDbuys { get; set; }
    }
}
