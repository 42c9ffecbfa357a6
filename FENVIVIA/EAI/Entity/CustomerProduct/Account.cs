/*
 * Holds an account's number, its English and Arabic names and its branch as strings, serialized to
 * XML under an accounts root element.
 */
using System;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.Entity.CustomerProduct
{
    [Serializable()]
    [XmlRoot("accounts")]
    public class Account
    {
        public string accountNumber { get; set; }
        public string nameEnglish { get; set; }
        public string nameArabic { get; set; }
        public string branch { get; set; }

    }
}
