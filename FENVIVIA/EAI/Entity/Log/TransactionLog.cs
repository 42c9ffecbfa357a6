/*
 * Reads and writes the transaction log row through reflection over the class's own properties.
 * Columns lists every property except LOG_ID, which the database assigns on insert and
 * TransactionLogger stores back on the object; UpdateLog needs that key to find the row. Database
 * builds a new helper for the NCRODS connection on each call. UpdateLog writes only the properties
 * that are not null and stamps UPDATED_ON with the database clock.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using FENVIVIA.Core.DataBase;

namespace FENVIVIA.EAI.Entity.Log
{
    // One row of TRANSACTION_LOG (database NCRODS): each public string property is a column of the same name.
    public class TransactionLog
    {
        public string LOG_ID { get; set; }
        public string MESSAGE_ID { get; set; }
        public string MODULE_ID { get; set; }
        public string SERVICE_CODE { get; set; }
        public string NETWORK_ID { get; set; }
        public string NETWORK_MESSAGE_ID { get; set; }
        public string NETWORK_SESSION_ID { get; set; }
        public string IP { get; set; }
        public string USER_ID { get; set; }
        public string CUSTOMER_ID { get; set; }
        public string ACCOUNT_NUMBER { get; set; }
        public string CREDIT_CARD_NUMBER { get; set; }
        public string DEBIT_CARD_NUMBER { get; set; }
        public string CONSUMER_NUMBER { get; set; }
        public string MOBILE_NO { get; set; }
        public string ERROR_CODE { get; set; }
        public string RESERVED50_1 { get; set; }
        public string RESERVED50_2 { get; set; }
        public string RESERVED50_3 { get; set; }
        public string RESERVED50_4 { get; set; }
        public string RESERVED50_5 { get; set; }
        public string RESERVED50_6 { get; set; }
        public string RESERVED50_7 { get; set; }
        public string RESERVED50_8 { get; set; }
        public string RESERVED200_1 { get; set; }
        public string RESERVED200_2 { get; set; }
        public string RESERVED200_3 { get; set; }
        public string RESERVED200_4 { get; set; }
        public string RESERVED200_5 { get; set; }
        public string RESERVED200_6 { get; set; }
        public string RESERVED200_7 { get; set; }
        // The internal message elements when the log was added and when it was last updated.
        public string REQUEST_MESSAGE { get; set; }
        public string RESPONSE_MESSAGE { get; set; }

        /// <summary>
        /// Rebuilt by reflection on every read; the INSERT and the UPDATE each take both column
        /// names and parameter values from one such array, so names and values stay aligned.
        /// </summary>
        internal static PropertyInfo[] Columns
        {
            get { return typeof(TransactionLog).GetProperties().Where(p => p.Name != "LOG_ID").ToArray(); }
        }

        internal static OledbSqlHelper Database()
        {
            return new OledbSqlHelper(ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString,
                Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]), false, false);
        }

        // Writes every column set on this log to its row; false when the row is not there.
        public bool UpdateLog()
        {
            // Without a LOG_ID, for example after a failed insert, there is no row to address, so
            // no query is sent.
            if (string.IsNullOrEmpty(LOG_ID)) return false;
            // A null property is left out and keeps its stored value; an empty string is written
            // as an empty string.
            PropertyInfo[] columns = Columns.Where(p => p.GetValue(this) != null).ToArray();
            // With only ERROR_CODE and RESPONSE_MESSAGE set this gives ERROR_CODE = @p0,
            // RESPONSE_MESSAGE = @p1, and the key below becomes @p2.
            string sets = string.Join(", ", columns.Select((p, i) => p.Name + " = @p" + i));
            // LOG_ID is bound as a number after the column values; a value long.Parse cannot read
            // throws FormatException.
            object[] values = columns.Select(p => p.GetValue(this)).Concat(new object[] { long.Parse(LOG_ID) }).ToArray();
            return Database().ExecuteNonQuery("UPDATE TRANSACTION_LOG SET " + sets + ", UPDATED_ON = getdate() WHERE LOG_ID = @p" + columns.Length, values);
        }
    }
}
