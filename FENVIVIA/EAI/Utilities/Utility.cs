/*
 * Stateless helpers for new GUID text, a local timestamp, XML deserialization into a given type
 * and card-number masking.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.Utilities
{
    public class Utility
    {
        public string GenerateNewGUID()
        {
            return Guid.NewGuid().ToString();
        }

        public string GenerateTimeStamp()
        {
            // Local time to the second, with no fractional seconds and no zone offset.
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        public object DeSerializeXMLAsObject(Type type, string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                // XML that is malformed or whose root the type does not expect makes XmlSerializer
                // throw InvalidOperationException.
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        // Keeps the first six and the last four characters of a card number and masks the rest.
        public string getMaskCardNumber(string cardNumber)
        {
            // At ten characters or fewer the kept six and four would cover the whole number, so it
            // is returned unchanged, as is null.
            if (cardNumber == null || cardNumber.Length <= 10)
                return cardNumber;
            // A 16-character number keeps 6, masks 6 and keeps 4: 1234567890123456 becomes
            // 123456XXXXXX3456.
            return cardNumber.Substring(0, 6) + new string('X', cardNumber.Length - 10) + cardNumber.Substring(cardNumber.Length - 4);
        }
    }
}
