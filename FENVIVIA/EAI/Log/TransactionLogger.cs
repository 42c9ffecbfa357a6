/*
 * Inserts, updates and searches transaction log rows, using TransactionLog's column list and
 * database helper. A caller inserts once with addtoTranLog, which stores the generated LOG_ID back
 * on the same object, and later passes that object to updateTranLog so the update finds the row.
 * The overloads taking XElement lists first store the message elements as unformatted XML text in
 * REQUEST_MESSAGE or RESPONSE_MESSAGE. Insert and update catch and log their exceptions, while
 * getTransactions lets them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using FENVIVIA.Core;
using FENVIVIA.EAI.Entity.Log;

namespace FENVIVIA.EAI.Log
{
    // Writes the transaction log. A failure to log is logged and does not fail the transaction.
    public class TransactionLogger
    {
        private const string ModuleName = "FENVIVIA.EAI.Log.TransactionLogger";

        public void addtoTranLog(ref TransactionLog tranLog)
        {
            try
            {
                PropertyInfo[] columns = TransactionLog.Columns;
                // Copied to a local because a lambda cannot capture a ref parameter.
                TransactionLog log = tranLog;
                // Every column but LOG_ID is inserted, null ones included, as @p0, @p1 and so on
                // in Columns order; RETURNING LOG_ID hands back the new key.
                string sql = "INSERT INTO TRANSACTION_LOG (" + string.Join(", ", columns.Select(p => p.Name)) + ") VALUES ("
                    + string.Join(", ", columns.Select((p, i) => "@p" + i)) + ") RETURNING LOG_ID";
                // On failure LOG_ID keeps its earlier value, so a later update of a log that was
                // never inserted sends nothing.
                tranLog.LOG_ID = TransactionLog.Database().getSingleValue(sql, "LOG_ID", columns.Select(p => p.GetValue(log)).ToArray());
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, "addtoTranLog", "Exception: " + ex.Message, Logger.LOGLEVEL.ERROR);
            }
        }

        public void addtoTranLog(ref TransactionLog tranLog, List<XElement> internalMessageElements)
        {
            // Set before the insert so the new row stores the request elements.
            tranLog.REQUEST_MESSAGE = toText(internalMessageElements);
            addtoTranLog(ref tranLog);
        }

        public void updateTranLog(ref TransactionLog tranLog)
        {
            try
            {
                // Any exception, including one from a LOG_ID that is not a number, ends in the
                // catch below.
                tranLog.UpdateLog();
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, "updateTranLog", "Exception: " + ex.Message, Logger.LOGLEVEL.ERROR);
            }
        }

        public void updateTranLog(ref TransactionLog tranLog, List<XElement> internalMessageElements)
        {
            // A null list leaves RESPONSE_MESSAGE null, so UpdateLog keeps the stored value; an
            // empty list writes an empty string.
            tranLog.RESPONSE_MESSAGE = toText(internalMessageElements);
            updateTranLog(ref tranLog);
        }

        // The logs whose columns equal every column set in the filter, oldest first; the stored messages only
        // when withMessages is true. Never null.
        public TransactionLog[] getTransactions(ref TransactionLog filter, bool withMessages)
        {
            // Copied to a local because the lambdas below cannot capture the ref parameter.
            TransactionLog match = filter;
            // Unlike Columns this includes LOG_ID, so a filter can select one row by key; with
            // nothing set, WHERE -1 = -1 returns every row.
            PropertyInfo[] columns = typeof(TransactionLog).GetProperties().Where(p => p.GetValue(match) != null).ToArray();
            string where = string.Concat(columns.Select((p, i) => " AND " + p.Name + " = @p" + i));
            // LOG_ID is bound as a number, as in UpdateLog; the other filters are compared as the
            // strings they hold.
            object[] values = columns.Select(p => p.Name == "LOG_ID" ? (object)long.Parse(match.LOG_ID) : p.GetValue(match)).ToArray();
            List<TransactionLog> logs = new List<TransactionLog>();
            using (DbDataReader reader = TransactionLog.Database().ExecuteReader("SELECT * FROM TRANSACTION_LOG WHERE -1 = -1" + where + " ORDER BY LOG_ID", values))
            {
                while (reader.Read())
                {
                    TransactionLog log = new TransactionLog();
                    foreach (PropertyInfo p in typeof(TransactionLog).GetProperties())
                        if (withMessages || (p.Name != "REQUEST_MESSAGE" && p.Name != "RESPONSE_MESSAGE"))
                            p.SetValue(log, reader[p.Name] is DBNull ? null : reader[p.Name].ToString());
                    logs.Add(log);
                }
            }
            return logs.ToArray();
        }

        private static string toText(List<XElement> elements)
        {
            // Two elements <a>1</a> and <b/> become the single string <a>1</a><b />; a null list
            // gives null rather than an empty string.
            return elements == null ? null : string.Concat(elements.Select(e => e.ToString(SaveOptions.DisableFormatting)));
        }
    }
}
