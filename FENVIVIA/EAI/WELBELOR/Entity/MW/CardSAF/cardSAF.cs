/*
 * Reads and writes rows of the SAF_BILL_PAYMENT table, with one instance standing for one row, by
 * building SQL text and handing it to OledbSqlHelper over the NCRODS connection string from
 * configuration. Reads build a SELECT in prepareSearchStatement or
 * prepareSearchStatementForProcessing, then GetSAFRecordsHelper maps each result row onto a new
 * instance. Writes build an INSERT from the non-empty fields, or an UPDATE whose SET list comes
 * from the status and retry fields and whose WHERE clause is always a single recordid. The status
 * helpers create a fresh instance holding only the fields to change, so untouched columns stay out
 * of the UPDATE. Every public operation logs its steps and query text, and rethrows failures after
 * logging them.
 */
using FENVIVIA.Core;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.WELBELOR.Entity.CustomerProduct.Cards;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace FENVIVIA.EAI.WELBELOR.Entity.MW.CardSAF
{
    /// <summary>
    /// Each instance carries one row's columns, and the query builders read this instance's own
    /// fields, chiefly recordid, as their inputs.
    /// </summary>
    public class cardSAF
    {
        public string trans_id { get; set; }
        public string service_code { get; set; }
        public string trans_status { get; set; }
        public string fld01 { get; set; }
        public string fld02 { get; set; }
        public string fld03 { get; set; }
        public string fld04 { get; set; }
        public string fld05 { get; set; }        
        public string fld06 { get; set; }
        public string fld07 { get; set; }
        public string fld08 { get; set; }
        public string fld09 { get; set; }
        public string fld10 { get; set; }
        public string fld11 { get; set; }
        public string fld12 { get; set; }
        public string fld13 { get; set; }
        public string fld14 { get; set; }
        public string fld15 { get; set; }
        /// <summary>
        /// created_on is neither inserted nor filled from query results, so it stays null on loaded
        /// rows.
        /// </summary>
        public string created_on { get; set; }
        /// <summary>
        /// recordid is the key for every UPDATE and must be positive there. A positive value also
        /// filters prepareSearchStatement, and the INSERT always writes it, even when it is zero.
        /// </summary>
        public int recordid { get; set; }
        /// <summary>
        /// row_num is only filled from query results, so the result set must include a numeric
        /// row_num column or parsing fails.
        /// </summary>
        public int row_num { get; set; }
        /// <summary>
        /// retry_count is always inserted, but an UPDATE writes it only when it is above zero.
        /// </summary>
        public int retry_count { get; set; }
        /// <summary>
        /// The text SYSDATE becomes the database's current time only in an UPDATE. The INSERT
        /// writes this value as a quoted literal.
        /// </summary>
        public string last_retry_time { get; set; }
        public string original_icm_stan { get; set; }
        public string original_icm_date { get; set; }
        /// <summary>
        /// is_processed holds an eCCSAFStatus name such as Y or P, as written by the status
        /// helpers.
        /// </summary>
        public string is_processed { get; set; }        

        /// <summary>
        /// ModuleName is the log category. Every public method overwrites it with the runtime type
        /// name before logging.
        /// </summary>
        private string ModuleName = "MWSAF";
		private bool bNCRODSConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]);
        /// <summary>
        /// The NCRODS connection string must exist, otherwise constructing any instance throws. The
        /// value is read at construction and read again by loadConfig.
        /// </summary>
        private string ODSConnString = ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString;
		private Logger Logger = new Logger();

        /// <summary>
        /// These three date formats are shared by all instances and are reset by every loadConfig
        /// call.
        /// </summary>
        public static string defaultSourceDateFormat = ConfigurationManager.AppSettings["DEFAULT_SOURCE_DATE_FORMAT"];
        public static string defaultDBDateFormat = ConfigurationManager.AppSettings["DEFAULT_DB_DATE_FORMAT"];
        public static string defaultDBDateSelectFormat = ConfigurationManager.AppSettings["DEFAULT_DB_DATE_SELECT_FORMAT"];

        /// <summary>
        /// Inserts this instance as a new row after reloading configuration and returns the
        /// helper's result. Any failure is logged and rethrown.
        /// </summary>
        public bool Add()
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            ModuleName = this.GetType().Name;
            bool bResult = false;
            try
            {                
                // The helper below is built from the connection values read by this call.
                loadConfig();
                Logger.logDebug(ModuleName, methodName, "############################### 01 - CARD SAF CONFIG LOADED ###############################");

                OledbSqlHelper helper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);
                Logger.logDebug(ModuleName, methodName, "############################### 02 - SQL HELPER INITIALIZED ###############################");
                
                string sqlQuery = prepareInsertStatement();
                Logger.logDebug(ModuleName, methodName, "############################### 03 - QUERY : " + sqlQuery);

                bResult = helper.ExecuteNonQuery(sqlQuery);
                Logger.logDebug(ModuleName, methodName, "############################### 04 - ROW INSERTED " + bResult.ToString());
                
                return bResult;
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                // Only the message survives here, so callers receive a plain Exception without the
                // original exception type or inner exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the column list and the value list in step. Each string column is added only when
        /// it is non-null and non-empty, and recordid and retry_count are then always appended as
        /// bare numbers. Example: trans_id A'B, fld01 x'y, recordid 5 and retry_count 0 give INSERT
        /// INTO SAF_BILL_PAYMENT ( trans_id, fld01, recordid, retry_count) VALUES( 'A''B', 'x~y',
        /// 5, 0).
        /// </summary>
        private string prepareInsertStatement()
        {
            string insertStatement = " INSERT INTO SAF_BILL_PAYMENT (";
            string valueStatement = " VALUES(";

            // trans_id is the only column appended without a leading comma, so it opens both
            // lists, and every later column is added with one.
            if (trans_id != null && trans_id != "")
            {
                insertStatement = insertStatement + " trans_id";
                // For trans_id, last_retry_time and the two original_icm fields a single quote is
                // doubled, which keeps it in the stored value. The other text columns replace each
                // quote with a tilde instead.
                valueStatement = valueStatement + " '" + trans_id.Replace("'", "''") + "'";
            }
            if (service_code != null && service_code != "")
            {
                insertStatement = insertStatement + ", service_code";
                valueStatement = valueStatement + ", '" + service_code.Replace("'", "~") + "'";
            }
            if (trans_status != null && trans_status != "")
            {
                insertStatement = insertStatement + ", trans_status";
                valueStatement = valueStatement + ", '" + trans_status.Replace("'", "~") + "'";
            }
            if (fld01 != null && fld01 != "")
            {
                insertStatement = insertStatement + ", fld01";
                valueStatement = valueStatement + ", '" + fld01.Replace("'", "~") + "'";
            }
            if (fld02 != null && fld02 != "")
            {
                insertStatement = insertStatement + ", fld02";
                valueStatement = valueStatement + ", '" + fld02.Replace("'", "~") + "'";
            }
            if (fld03 != null && fld03 != "")
            {
                insertStatement = insertStatement + ", fld03";
                valueStatement = valueStatement + ", '" + fld03.Replace("'", "~") + "'";
            }
            if (fld04 != null && fld04 != "")
            {
                insertStatement = insertStatement + ", fld04";
                valueStatement = valueStatement + ", '" + fld04.Replace("'", "~") + "'";
            }
            if (fld05 != null && fld05 != "")
            {
                insertStatement = insertStatement + ", fld05";
                valueStatement = valueStatement + ", '" + fld05.Replace("'", "~") + "'";
            }
            if (fld06 != null && fld06 != "")
            {
                insertStatement = insertStatement + ", fld06";
                valueStatement = valueStatement + ", '" + fld06.Replace("'", "~") + "'";
            }
            if (fld07 != null && fld07 != "")
            {
                insertStatement = insertStatement + ", fld07";
                valueStatement = valueStatement + ", '" + fld07.Replace("'", "~") + "'";
            }
            if (fld08 != null && fld08 != "")
            {
                insertStatement = insertStatement + ", fld08";
                valueStatement = valueStatement + ", '" + fld08.Replace("'", "~") + "'";
            }
            if (fld09 != null && fld09 != "")
            {
                insertStatement = insertStatement + ", fld09";
                valueStatement = valueStatement + ", '" + fld09.Replace("'", "~") + "'";
            }
            if (fld10 != null && fld10 != "")
            {
                insertStatement = insertStatement + ", fld10";
                valueStatement = valueStatement + ", '" + fld10.Replace("'", "~") + "'";
            }
            if (fld11 != null && fld11 != "")
            {
                insertStatement = insertStatement + ", fld11";
                valueStatement = valueStatement + ", '" + fld11.Replace("'", "~") + "'";
            }
            if (fld12 != null && fld12 != "")
            {
                insertStatement = insertStatement + ", fld12";
                valueStatement = valueStatement + ", '" + fld12.Replace("'", "~") + "'";
            }
            if (fld13 != null && fld13 != "")
            {
                insertStatement = insertStatement + ", fld13";
                valueStatement = valueStatement + ", '" + fld13.Replace("'", "~") + "'";
            }
            if (fld14 != null && fld14 != "")
            {
                insertStatement = insertStatement + ", fld14";
                valueStatement = valueStatement + ", '" + fld14.Replace("'", "~") + "'";
            }
            if (fld15 != null && fld15 != "")
            {
                insertStatement = insertStatement + ", fld15";
                valueStatement = valueStatement + ", '" + fld15.Replace("'", "~") + "'";
            }
            
            if (is_processed != null && is_processed != "")
            {
                insertStatement = insertStatement + ", is_processed";
                valueStatement = valueStatement + ", '" + is_processed.Replace("'", "~") + "'";
            }
            if (last_retry_time != null && last_retry_time != "")
            {
                insertStatement = insertStatement + ", last_retry_time";
                // On insert the text SYSDATE is stored as literal text; only
                // prepareUpdateStatement turns it into the current time.
                valueStatement = valueStatement + ", '" + last_retry_time.Replace("'", "''") + "'";
            }
            if (original_icm_date != null && original_icm_date != "")
            {
                insertStatement = insertStatement + ", original_icm_date";
                valueStatement = valueStatement + ", '" + original_icm_date.Replace("'", "''") + "'";
            }
            if (original_icm_stan != null && original_icm_stan != "")
            {
                insertStatement = insertStatement + ", original_icm_stan";
                valueStatement = valueStatement + ", '" + original_icm_stan.Replace("'", "''") + "'";
            }

            // recordid and retry_count are always written, so an instance where they are unset
            // inserts 0 for both.
            insertStatement = insertStatement + ", recordid";
            valueStatement = valueStatement + ", " + recordid.ToString();

            insertStatement = insertStatement + ", retry_count";
            valueStatement = valueStatement + ", " + retry_count.ToString();

            insertStatement = insertStatement + ")";
            valueStatement = valueStatement + ")";

            return insertStatement + valueStatement;
        }

        /// <summary>
        /// Re-reads the connection settings into this instance and the three date formats into the
        /// shared static fields. Only Add calls this, so the other operations use the values read
        /// when the instance was created.
        /// </summary>
        private void loadConfig()
        {
            bNCRODSConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]);
            ODSConnString = ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString;
            
            defaultSourceDateFormat = ConfigurationManager.AppSettings["DEFAULT_SOURCE_DATE_FORMAT"];
            defaultDBDateFormat = ConfigurationManager.AppSettings["DEFAULT_DB_DATE_FORMAT"];
            defaultDBDateSelectFormat = ConfigurationManager.AppSettings["DEFAULT_DB_DATE_SELECT_FORMAT"];
        }

        /// <summary>
        /// Returns every row matching this instance's recordid (when positive) whose is_processed
        /// is not in the given statuses. A null list applies no status filter, and an empty list is
        /// returned when nothing matches.
        /// </summary>
        public List<cardSAF> GetCCSAFRecords(List<eCCSAFStatus> _eCCSAFStatus = null)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            System.Data.Common.DbDataReader reader = null;
            ModuleName = this.GetType().Name;
            List<cardSAF> lstCardSAF = new List<cardSAF>();

            try
            {
                Logger.logDebug(ModuleName, methodName, "**********Entered Method**********");
                
                string sqlQuery = prepareSearchStatement(_eCCSAFStatus);
                lstCardSAF = GetSAFRecordsHelper(sqlQuery);
                
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                return lstCardSAF;
            }
            catch (Exception ex)
            {
                if (reader != null) reader.Close();
                
                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                throw ex;
            }
        }

        /// <summary>
        /// Selects up to one configured batch of rows and, when any are found, marks all of them P
        /// in a single UPDATE before returning them. Returns null when that UPDATE reports false,
        /// and an empty list when no rows qualify.
        /// </summary>
        public List<cardSAF> GetCCSAFRecordsForProcessing(List<eCCSAFStatus> _eCCSAFStatus = null)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            System.Data.Common.DbDataReader reader = null;
            ModuleName = this.GetType().Name;
            List<cardSAF> lstCardSAF = new List<cardSAF>();

            try
            {
                Logger.logDebug(ModuleName, methodName, "**********Entered Method**********");

                string sqlQuery = prepareSearchStatementForProcessing(_eCCSAFStatus);
                lstCardSAF = GetSAFRecordsHelper(sqlQuery);

                if (lstCardSAF != null && lstCardSAF.Count() > 0)
                {
                    Logger.logDebug(ModuleName, methodName, "Records Retrieved [" + lstCardSAF.Count().ToString() + "]");
                    // Only the table is changed here: the returned objects keep the is_processed
                    // value they were read with.
                    bool bResult = updateBatchStatus(lstCardSAF, eCCSAFStatus.P);
                    if (!bResult)
                        return null;
                }

                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                return lstCardSAF;
            }
            catch (Exception ex)
            {
                if (reader != null) reader.Close();
                
                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                throw ex;
            }
        }

        /// <summary>
        /// Looks up one row by record_id through a temporary instance, so this instance's own
        /// fields do not affect the query. Returns the first row found, or null when there is none.
        /// </summary>
        public cardSAF GetCCSAFRecord(int record_id)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            System.Data.Common.DbDataReader reader = null;
            ModuleName = this.GetType().Name;
            List<cardSAF> lstCardSAF = new List<cardSAF>();

            try
            {
                Logger.logDebug(ModuleName, methodName, "**********Entered Method**********");

                cardSAF cardSAF = new cardSAF();
                cardSAF.recordid = record_id;
                // No status list is passed, so rows with any is_processed value can match.
                string sqlQuery = cardSAF.prepareSearchStatement();

                lstCardSAF = GetSAFRecordsHelper(sqlQuery);

                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                if (lstCardSAF != null && lstCardSAF.Count() > 0)
                    return lstCardSAF[0];

                return null;
            }
            catch (Exception ex)
            {
                if (reader != null) reader.Close();

                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                throw ex;
            }
        }

        /// <summary>
        /// Writes this instance's status fields to the row with its recordid. A call with no
        /// argument binds to this overload rather than Update(string), because C# prefers the
        /// candidate that needs no default values filled in.
        /// </summary>
        public bool Update()
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            ModuleName = this.GetType().Name;
            bool bResult = false;
            try
            {
                Logger.logDebug(ModuleName, methodName, "**********Entered Method**********");
                
                // The WHERE builder throws when recordid is not positive. That exception is caught
                // below and rethrown with the same message.
                string sqlQuery = prepareUpdateStatement() + prepareUpdatePrimaryWhereClause();
                Logger.logDebug(ModuleName, methodName, "Executing Query : " + sqlQuery);

                OledbSqlHelper helper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);
                Logger.logDebug(ModuleName, methodName, "Updating CC SAF Log");

                bResult = helper.ExecuteNonQuery(sqlQuery);
                Logger.logDebug(ModuleName, methodName, "Update Result: " + bResult.ToString());
                
                return bResult;
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs the given SQL unchanged. A null or empty argument falls back to the same statement
        /// that Update() builds from this instance.
        /// </summary>
        public bool Update(string updateSQL = null)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            ModuleName = this.GetType().Name;
            bool bResult = false;
            try
            {
                Logger.logDebug(ModuleName, methodName, "**********Entered Method**********");
                
                if (updateSQL == null || updateSQL == "")
                    updateSQL = prepareUpdateStatement() + prepareUpdatePrimaryWhereClause();
                Logger.logDebug(ModuleName, methodName, "Executing Query : " + updateSQL);

                OledbSqlHelper helper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);
                Logger.logDebug(ModuleName, methodName, "Updating CC SAF Log");

                bResult = helper.ExecuteNonQuery(updateSQL);
                Logger.logDebug(ModuleName, methodName, "Update Result: " + bResult.ToString());
                
                return bResult;
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sets is_processed to Y and last_retry_time to the database's current time for the given
        /// row. retry_count and the original_icm fields are left untouched, because the temporary
        /// instance leaves them zero or null.
        /// </summary>
        public bool markAsProcessed(int _recordID)
        {
            cardSAF cardSAF = new cardSAF();
            cardSAF.recordid = _recordID;
            cardSAF.is_processed = eCCSAFStatus.Y.ToString();
            cardSAF.last_retry_time = "SYSDATE";
            return cardSAF.Update();
        }

        /// <summary>
        /// Works like the overload above, but uses this instance's recordid.
        /// </summary>
        public bool markAsProcessed()
        {
            cardSAF cardSAF = new cardSAF();
            cardSAF.recordid = this.recordid;
            cardSAF.is_processed = eCCSAFStatus.Y.ToString();
            cardSAF.last_retry_time = "SYSDATE";
            return cardSAF.Update();
        }

        /// <summary>
        /// With status P only is_processed changes. Any other status also stamps last_retry_time
        /// and sets retry_count to one more than the given count, or one more than the stored count
        /// when none is given. Example: record 7 stored with retry_count 2 and status N ends with
        /// is_processed N and retry_count 3.
        /// </summary>
        public bool updateStatus(int _recordID, eCCSAFStatus _status, int _retrycount = -1)
        {
            // The extra read from the table happens only when a new retry count is needed and none
            // was supplied.
            if (_retrycount < 0 && _status != eCCSAFStatus.P)
            {
                cardSAF _cardSAF = GetCCSAFRecord(_recordID);
                _retrycount = _cardSAF.retry_count;
            }

            cardSAF cardSAF = new cardSAF();
            cardSAF.recordid = _recordID;
            cardSAF.is_processed = _status.ToString();

            if (_status == eCCSAFStatus.P)
            {
            }
            else
            {
                cardSAF.last_retry_time = "SYSDATE";
                // The new count replaces the stored one rather than adding to it; for example, a
                // supplied count of 0 writes retry_count = 1.
                cardSAF.retry_count = _retrycount + 1;
            }

            return cardSAF.Update();
        }

        /// <summary>
        /// Follows the same rules as the overload above, but the new retry_count is based on this
        /// instance's retry_count as loaded, not re-read from the table.
        /// </summary>
        public bool updateStatus(eCCSAFStatus _status)
        {
            cardSAF cardSAF = new cardSAF();
            cardSAF.recordid = this.recordid;
            cardSAF.is_processed = _status.ToString();

            if (_status == eCCSAFStatus.P)
            {
            }
            else
            {
                cardSAF.last_retry_time = "SYSDATE";
                cardSAF.retry_count = this.retry_count + 1;
            }

            return cardSAF.Update();
        }

        /// <summary>
        /// Sets is_processed on every listed row with one statement built from their recordids.
        /// Example: rows 4, 9 and 12 with status P give UPDATE SAF_BILL_PAYMENT SET is_processed =
        /// 'P' WHERE recordid in (4,9,12). Returns false for a null list, otherwise the result of
        /// Update(string).
        /// </summary>
        public bool updateBatchStatus(List<cardSAF> _listRecordID, eCCSAFStatus _status)
        {
            if (_listRecordID != null)
            {
                string strRecordID = string.Join(",", _listRecordID.Select(a => a.recordid.ToString()));

                string updateSQL = "UPDATE SAF_BILL_PAYMENT SET is_processed = '" + _status.ToString() + "' WHERE recordid in (" + strRecordID + ")";

                Logger.logDebug(ModuleName, "updateBatchStatus", "#######################################################" + updateSQL);
                
                return Update(updateSQL);
            }

            return false;
        }

        /// <summary>
        /// Runs a SELECT and maps each row onto a new instance by column name; a null reader or no
        /// rows gives an empty list. The result set must contain every column read here. row_num,
        /// recordid and retry_count must hold integer text, since int.Parse throws on anything
        /// else, including a database null, which reads as an empty string.
        /// </summary>
        private List<cardSAF> GetSAFRecordsHelper(string sqlQuery)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            System.Data.Common.DbDataReader reader = null;
            List<cardSAF> lstCardSAF = new List<cardSAF>();

            try
            {
                Logger.logDebug(ModuleName, methodName, "**********Entered Method**********");
                
                OledbSqlHelper helper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);
                Logger.logDebug(ModuleName, methodName, "Executing Query : " + sqlQuery);
                
                reader = helper.ExecuteReader(sqlQuery);
                Logger.logDebug(ModuleName, methodName, "Query executed. Retrieving Values");
                if (reader != null)
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            cardSAF cardSAF = new cardSAF();
                            
                            cardSAF.fld01 = reader["fld01"].ToString();
                            cardSAF.fld02 = reader["fld02"].ToString();
                            cardSAF.fld03 = reader["fld03"].ToString();
                            cardSAF.fld04 = reader["fld04"].ToString();
                            cardSAF.fld05 = reader["fld05"].ToString();
                            cardSAF.fld06 = reader["fld06"].ToString();
                            cardSAF.fld07 = reader["fld07"].ToString();
                            cardSAF.fld08 = reader["fld08"].ToString();
                            cardSAF.fld09 = reader["fld09"].ToString();
                            cardSAF.fld10 = reader["fld10"].ToString();
                            cardSAF.fld11 = reader["fld11"].ToString();
                            cardSAF.fld12 = reader["fld12"].ToString();
                            cardSAF.fld13 = reader["fld13"].ToString();
                            cardSAF.fld14 = reader["fld14"].ToString();
                            cardSAF.fld15 = reader["fld15"].ToString();
                            cardSAF.is_processed = reader["is_processed"].ToString();
                            cardSAF.last_retry_time = reader["last_retry_time"].ToString();
                            cardSAF.original_icm_date = reader["original_icm_date"].ToString();
                            cardSAF.original_icm_stan = reader["original_icm_stan"].ToString();
                            cardSAF.row_num = int.Parse(reader["row_num"].ToString());
                            cardSAF.recordid = int.Parse(reader["recordid"].ToString());
                            cardSAF.retry_count = int.Parse(reader["retry_count"].ToString());
                            cardSAF.service_code = reader["service_code"].ToString();
                            cardSAF.trans_id = reader["trans_id"].ToString();
                            cardSAF.trans_status = reader["trans_status"].ToString();

                            lstCardSAF.Add(cardSAF);
                        }
                    }
                    else
                    {
                        Logger.logDebug(ModuleName, methodName, "No record found");
                    }

                    // The reader is closed here on success and in the catch on failure, and the
                    // finally block below also disposes it.
                    reader.Close();
                }
                else
                {
                    Logger.logDebug(ModuleName, methodName, "No Records Founds");
                }

                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                return lstCardSAF;

            }
            catch (Exception ex)
            {
                if (reader != null) reader.Close();
                
                Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");

                throw ex;
            }
            finally
            {
                try
                {
                    Logger.logDebug(ModuleName, methodName, "disposing data reader");
                    reader.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.logDebug(ModuleName, methodName, "Exception      : " + ex.Message);
                    if (ex.InnerException != null)
                        Logger.logDebug(ModuleName, methodName, "Inner Exception: " + ex.InnerException.Message);
                    Logger.logDebug(ModuleName, methodName, "**********Exiting Method**********");
                }
            }
        }

        /// <summary>
        /// Starts from an always-true condition so that each optional filter can be appended with
        /// AND. Example: recordid 5 with statuses Y and T gives SELECT * FROM SAF_BILL_PAYMENT
        /// WHERE -1 = -1  AND recordid = 5 AND is_processed NOT IN ('Y','T').
        /// </summary>
        private string prepareSearchStatement(List<eCCSAFStatus> _eCCSAFStatusList = null)
        {
            string whereSQL = "SELECT * FROM SAF_BILL_PAYMENT WHERE -1 = -1 ";
            
            if (recordid > 0)
                whereSQL = whereSQL + " AND recordid = " + recordid.ToString();

            if (_eCCSAFStatusList != null)
            {
                // Each status becomes its enum name in quotes, which matches how the status
                // helpers store is_processed.
                string strStatuses = string.Join(",", _eCCSAFStatusList.Select(a => "'" + a.ToString() + "'"));
                whereSQL = whereSQL + " AND is_processed NOT IN (" + strStatuses + ")";
            }

            Logger.logDebug(ModuleName, "prepareSearchStatement", "############### QUERY whereSQL : " + whereSQL);

            return whereSQL;
        }

        /// <summary>
        /// Reads the batch size, the retrieve statuses and the maximum retry count from app
        /// settings on every call, and all three keys must be present. Example: batch 50, status
        /// setting 'N','T', maximum 3 and excluded P give ... WHERE retry_count &lt; 3 AND
        /// is_processed IN ('N','T') AND is_processed NOT IN ('P') LIMIT 50.
        /// </summary>
        private string prepareSearchStatementForProcessing(List<eCCSAFStatus> _eCCSAFStatusList = null)
        {
            int sBatchCount = Convert.ToInt32(ConfigurationManager.AppSettings["NI_SAF_BATCH_SIZE"].ToString());
            string sStatus = ConfigurationManager.AppSettings["NI_SAF_RETRIEVE_STATUS"].ToString();
            int maxretry_count = Convert.ToInt32(ConfigurationManager.AppSettings["NI_SAF_MAX_RETRY_COUNT"].ToString());

            string whereSQL = "SELECT * FROM SAF_BILL_PAYMENT WHERE retry_count < " + maxretry_count.ToString();

            if (sStatus != null && sStatus != "")
            {
                // The setting is pasted into IN as raw SQL, so it must already be a quoted,
                // comma-separated list.
                whereSQL = whereSQL + " AND is_processed IN (" + sStatus + ")";
            }

            if (_eCCSAFStatusList != null)
            {
                string strStatuses = string.Join(",", _eCCSAFStatusList.Select(a => "'" + a.ToString() + "'"));
                whereSQL = whereSQL + " AND is_processed NOT IN (" + strStatuses + ")";
            }

            // The configured batch size caps the row count through a LIMIT clause at the end of
            // the statement.
            whereSQL = whereSQL + " LIMIT " + sBatchCount.ToString();
            
            Logger.logDebug(ModuleName, "prepareSearchStatementForProcessing", "############### QUERY whereSQL : " + whereSQL);

            return whereSQL;
        }

        /// <summary>
        /// Builds the SET list for Update. is_processed opens the list, and every later item begins
        /// with a comma. retry_count appears only when it is above zero, so this path never writes
        /// zero.
        /// </summary>
        private string prepareUpdateStatement()
        {
            string updateSQL = "UPDATE SAF_BILL_PAYMENT SET";
            string updateClause;

            if (is_processed != null || is_processed != "")
            {
                updateClause = " is_processed =";
                updateSQL = updateSQL + updateClause + " '" + (is_processed ?? "").Replace("'", "''") + "'";
            }
            if (last_retry_time != null && last_retry_time != "")
            {
                updateClause = ", last_retry_time = ";
                // SYSDATE, trimmed and in any letter case, becomes getdate() so the database fills
                // in its own current time. Any other text is written as a quoted literal.
                if (string.Equals(last_retry_time.Trim(), "SYSDATE", StringComparison.OrdinalIgnoreCase))
                    updateSQL = updateSQL + updateClause + " getdate()";
                else
                    updateSQL = updateSQL + updateClause + " '" + last_retry_time.Replace("'", "''") + "'";
            }
            if (retry_count > 0)
            {
                updateClause = ", retry_count = ";
                updateSQL = updateSQL + updateClause + " " + retry_count.ToString();
            }
            if (original_icm_date != null && original_icm_date != "")
            {
                updateClause = ", original_icm_date =";
                // Quotes in the original_icm values become spaces here, while the insert path
                // doubles them.
                updateSQL = updateSQL + updateClause + " '" + original_icm_date.Replace("'", " ") + "'";
            }
            if (original_icm_stan != null && original_icm_stan != "")
            {
                updateClause = ", original_icm_stan =";
                updateSQL = updateSQL + updateClause + " '" + original_icm_stan.Replace("'", " ") + "'";
            }

            Logger.logDebug(ModuleName, "prepareUpdateStatement", "############### QUERY updateSQL : " + updateSQL);

            return updateSQL;
        }

        /// <summary>
        /// Restricts every built UPDATE to one recordid. It throws when recordid is zero or
        /// negative, so Update() never runs without a key.
        /// </summary>
        private string prepareUpdatePrimaryWhereClause()
        {
            if (!(recordid > 0))
                throw new Exception("recordid Not Found");

            string whereClause = " WHERE recordid = " + recordid.ToString();
            Logger.logDebug(ModuleName, "prepareUpdatePrimaryWhereClause", "############### QUERY whereClause : " + whereClause);

            return whereClause;
        }
    }
}
