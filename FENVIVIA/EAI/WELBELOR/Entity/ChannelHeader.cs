/*
 * Holds the per-request header fields as plain strings and serializes them to an XML element named
 * Header, with an embedded Error object.
 */
using System;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Entity
{   
    [Serializable]
    [XmlRoot(ElementName = "Header")]
    public class ChannelHeader
    {        
        public string TransactionType { get; set; }
        public string ChannelID { get; set; }
        public string ReferenceID { get; set; }
        public string TimeStamp { get; set; }
        public string UserId { get; set; }
        public string SessionId { get; set; }
        public string IP { get; set; }
        public string CLI { get; set; }
        public string CustomerID { get; set; }
        public Error error { get; set; }
        /// <summary>
        /// Creating the Error here means error is never null on a newly built header.
        /// </summary>
        public ChannelHeader()        {
            error = new Error();
        }
        

    }
}
