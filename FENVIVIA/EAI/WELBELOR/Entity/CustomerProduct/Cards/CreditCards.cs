using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using FENVIVIA.Core;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.WELBELOR.Entity;
using System.Data.OleDb;
using System.Configuration;


namespace FENVIVIA.EAI.WELBELOR.Entity.CustomerProduct.Cards
{
    public class CreditCardSAF
    {
        public string ni1_account_number { get; set; }
        public string ni1_tran_date { get; set; }
        public string ni1_msmoney_seq { get; set; }
        public string ni1_tran_journal { get; set; }
        public string ni1_tran_time { get; set; }
        public string ni1_tran_type { get; set; }
        public string ni1_tran_code { get; set; }
        public string ni1_tran_sequence { get; set; }
        public string ni1_teller { get; set; }
        public string ni1_branch { get; set; }
        public string ni1_narrative { get; set; }
        public string ni1_trfr_narr { get; set; }
        public string ni1_promo { get; set; }
        public string ni1_trace_flag { get; set; }
        public string ni1_tran_amount { get; set; }
        public string ni1_balance { get; set; }
        public string extraction_date { get; set; }
        public string ni_msg_id_seq_num { get; set; }
        public string ni_resp_date { get; set; }
        public string ni_rep_status { get; set; }
        public string ni_rep_error_cd { get; set; }
        public string ni_rep_error_desc { get; set; }
        public string ni_rep_trace { get; set; }
        public string ni_rep_data_error { get; set; }
        public string ni_rep_type { get; set; }
        public string ni_trans_ref_id { get; set; }
        public int    recordid { get; set; }
        public int retry_count { get; set; }
        public string last_retry_time { get; set; }
        public string original_icm_stan { get; set; }
        public string original_icm_date { get; set; }
        public string is_processed { get; set; }
        public string card_currency { get; set; }

        private string ModuleName = "CreditCardSAF";
        private bool        bAUBOISConnEncrypted                = Convert.ToBoolean(ConfigurationManager.AppSettings["AUBOIS_Encrypted"]);
        private String      AUBOISConnString                    = ConfigurationManager.ConnectionStrings["AUBOIS"].ConnectionString;
        private FENVIVIA.Core.Logger Logger = new FENVIVIA.Core.Logger();

        public List<CreditCardSAF> GetCCSAFRecords(List<CCSAFStatus> _ccSAFStatus = null)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            DbDataReader oleDbSelectDataReader = null;
            this.ModuleName = GetType().Name;
            List<CreditCardSAF> ccSAFList = new List<CreditCardSAF>();
            try
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Entered Method**********", Logger.LOGLEVEL.DEBUGINF);

                String sqlQuery = prepareSearchStatement(_ccSAFStatus);
                ccSAFList = GetSAFRecordsHelper(sqlQuery);

                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                return ccSAFList;
            }
            catch (Exception Ex)
            {
                if (oleDbSelectDataReader != null)
                    oleDbSelectDataReader.Close();

                Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                if (Ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                throw Ex;
            }
        }
        public List<CreditCardSAF> GetCCSAFRecordsForProcessing(List<CCSAFStatus> _ccSAFStatus = null)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            DbDataReader oleDbSelectDataReader = null;
            this.ModuleName = GetType().Name;
            List<CreditCardSAF> ccSAFList = new List<CreditCardSAF>();
            try
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Entered Method**********", Logger.LOGLEVEL.DEBUGINF);

                String sqlQuery = prepareSearchStatementForProcessing(_ccSAFStatus);
                ccSAFList = GetSAFRecordsHelper(sqlQuery);

                if (ccSAFList != null && ccSAFList.Count() > 0)
                {
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Records Retrieved [" + ccSAFList.Count().ToString() + "]", Logger.LOGLEVEL.DEBUGINF);
                    bool bUpdateStatus = updateBatchStatus(ccSAFList, CCSAFStatus.P);
                    if (!bUpdateStatus)
                        return null;
                }

                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                return ccSAFList;
            }
            catch (Exception Ex)
            {
                if (oleDbSelectDataReader != null)
                    oleDbSelectDataReader.Close();

                Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                if (Ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                throw Ex;
            }
        }
        public CreditCardSAF GetCCSAFRecord(int record_id)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            DbDataReader oleDbSelectDataReader = null;
            this.ModuleName = GetType().Name;
            List<CreditCardSAF> ccSAFList = new List<CreditCardSAF>();
            try
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Entered Method**********", Logger.LOGLEVEL.DEBUGINF);

                CreditCardSAF ccSAF = new CreditCardSAF();
                ccSAF.recordid = record_id;
                String sqlQuery = ccSAF.prepareSearchStatement();
                ccSAFList = GetSAFRecordsHelper(sqlQuery);

                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                if (ccSAFList != null && ccSAFList.Count() > 0)
                    return ccSAFList[0];
                else
                    return null;
            }
            catch (Exception Ex)
            {
                if (oleDbSelectDataReader != null)
                    oleDbSelectDataReader.Close();

                Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                if (Ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                throw Ex;
            }
        }
        public bool Update()
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            this.ModuleName = GetType().Name;
            bool ret = false;
            try
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Entered Method**********", Logger.LOGLEVEL.DEBUGINF);

                String sqlQuery = prepareUpdateStatement() + prepareUpdatePrimaryWhereClause();

                Logger.logDebug(this.ModuleName, METHOD_NAME, "Executing Query : " + sqlQuery, Logger.LOGLEVEL.DEBUGINF);
                OledbSqlHelper LogHelper = new OledbSqlHelper(AUBOISConnString, bAUBOISConnEncrypted, false, false);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Updating CC SAF Log", Logger.LOGLEVEL.DEBUGINF);
                ret = LogHelper.ExecuteNonQuery(sqlQuery);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Update Result: " + ret.ToString(), Logger.LOGLEVEL.DEBUGINF);

                return ret;
            }
            catch (Exception Ex)
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                if (Ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);

                throw new Exception(Ex.Message);
            }
        }

        public bool Update(String updateSQL = null)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            this.ModuleName = GetType().Name;
            bool ret = false;
            try
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Entered Method**********", Logger.LOGLEVEL.DEBUGINF);

                if( updateSQL == null || updateSQL == "")
                    updateSQL = prepareUpdateStatement() + prepareUpdatePrimaryWhereClause();

                Logger.logDebug(this.ModuleName, METHOD_NAME, "Executing Query : " + updateSQL, Logger.LOGLEVEL.DEBUGINF);
                OledbSqlHelper LogHelper = new OledbSqlHelper(AUBOISConnString, bAUBOISConnEncrypted, false, false);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Updating CC SAF Log", Logger.LOGLEVEL.DEBUGINF);
                ret = LogHelper.ExecuteNonQuery(updateSQL);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Update Result: " + ret.ToString(), Logger.LOGLEVEL.DEBUGINF);

                return ret;
            }
            catch (Exception Ex)
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                if (Ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);

                throw new Exception(Ex.Message);
            }
        }

        public bool markAsProcessed(int _recordID)
        {
            CreditCardSAF ccSAF = new CreditCardSAF();
            ccSAF.recordid = _recordID;
            ccSAF.is_processed = CCSAFStatus.Y.ToString();
            ccSAF.last_retry_time = "SYSDATE";
            return ccSAF.Update();
        }
        public bool markAsProcessed()
        {
            CreditCardSAF ccSAF = new CreditCardSAF();
            ccSAF.recordid = recordid;
            ccSAF.is_processed = CCSAFStatus.Y.ToString();
            ccSAF.last_retry_time = "SYSDATE";
            return ccSAF.Update();
        }
        public bool updateStatus(int _recordID, CCSAFStatus _status, int _retrycount = -1)
        {

            if (_retrycount < 0 && _status != CCSAFStatus.P)
            {
                CreditCardSAF currentCCSAF = GetCCSAFRecord(_recordID);
                _retrycount = currentCCSAF.retry_count;
            }
                
            CreditCardSAF ccSAF = new CreditCardSAF();

            ccSAF.recordid = _recordID;
            ccSAF.is_processed = _status.ToString();
            if (_status == CCSAFStatus.P)
            { }
            else
            {
                ccSAF.last_retry_time = "SYSDATE";
                ccSAF.retry_count = _retrycount + 1;
            }
            return ccSAF.Update();
        }
        public bool updateStatus(CCSAFStatus _status)
        {
            CreditCardSAF ccSAF = new CreditCardSAF();

            ccSAF.recordid = recordid;
            ccSAF.is_processed = _status.ToString();
            if (_status == CCSAFStatus.P)
            { }
            else
            {
                ccSAF.last_retry_time = "SYSDATE";
                ccSAF.retry_count = retry_count + 1;
            }
            return ccSAF.Update();
        }
        public bool updateBatchStatus(List<CreditCardSAF> _listRecordID, CCSAFStatus _status)
        {
            if (_listRecordID != null)
            {
                string sRecordIDs = String.Join(",", _listRecordID.Select(a => a.recordid.ToString()));
                string sqlUpdate = "UPDATE ni_credit_crd_payment SET is_processed = '" + _status.ToString() + "' " +
                                        "WHERE recordid in (" + sRecordIDs + ")";
                return Update(sqlUpdate);
            }
            return false;
        }
        private List<CreditCardSAF> GetSAFRecordsHelper(String sqlQuery)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            DbDataReader oleDbSelectDataReader = null;
            List<CreditCardSAF> ccSAFList = new List<CreditCardSAF>();
            try
            {
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Entered Method**********", Logger.LOGLEVEL.DEBUGINF);

                FENVIVIA.Core.DataBase.OledbSqlHelper dbHelper = new FENVIVIA.Core.DataBase.OledbSqlHelper(AUBOISConnString, bAUBOISConnEncrypted, false, false);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Executing Query : " + sqlQuery, Logger.LOGLEVEL.DEBUGINF);
                oleDbSelectDataReader = dbHelper.ExecuteReader(sqlQuery);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Query executed. Retrieving Values", Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "Getting NI Decimal Formatting.", Logger.LOGLEVEL.DEBUGINF);
                string sFormat = ConfigurationManager.AppSettings["NIFormat"];
                Logger.logDebug(this.ModuleName, METHOD_NAME, "NI Decimal Formatting : " + sFormat, Logger.LOGLEVEL.DEBUGINF);
                if (oleDbSelectDataReader != null)
                {
                    if (oleDbSelectDataReader.HasRows)
                    {
                        while (oleDbSelectDataReader.Read())
                        {
                            CreditCardSAF ccSAF = new CreditCardSAF();
                            ccSAF.ni1_account_number = oleDbSelectDataReader["ni1_account_number"].ToString();
                            ccSAF.ni1_tran_date = oleDbSelectDataReader["ni1_tran_date"].ToString();
                            ccSAF.ni1_msmoney_seq = oleDbSelectDataReader["ni1_msmoney_seq"].ToString();
                            ccSAF.ni1_tran_journal = oleDbSelectDataReader["ni1_tran_journal"].ToString();
                            ccSAF.ni1_tran_time = oleDbSelectDataReader["ni1_tran_time"].ToString();
                            ccSAF.ni1_tran_type = oleDbSelectDataReader["ni1_tran_type"].ToString();
                            ccSAF.ni1_tran_code = oleDbSelectDataReader["ni1_tran_code"].ToString();
                            ccSAF.ni1_tran_sequence = oleDbSelectDataReader["ni1_tran_sequence"].ToString();
                            ccSAF.ni1_teller = oleDbSelectDataReader["ni1_teller"].ToString();
                            ccSAF.ni1_branch = oleDbSelectDataReader["ni1_branch"].ToString();
                            ccSAF.ni1_narrative = oleDbSelectDataReader["ni1_narrative"].ToString();
                            ccSAF.ni1_trfr_narr = oleDbSelectDataReader["ni1_trfr_narr"].ToString();
                            ccSAF.ni1_promo = oleDbSelectDataReader["ni1_promo"].ToString();
                            ccSAF.ni1_trace_flag = oleDbSelectDataReader["ni1_trace_flag"].ToString();
                            ccSAF.ni1_tran_amount = oleDbSelectDataReader["ni1_tran_amount"].ToString();
                            ccSAF.ni1_balance = oleDbSelectDataReader["ni1_balance"].ToString();
                            ccSAF.extraction_date = oleDbSelectDataReader["extraction_date"].ToString();
                            ccSAF.ni_msg_id_seq_num = oleDbSelectDataReader["ni_msg_id_seq_num"].ToString();
                            ccSAF.ni_resp_date = oleDbSelectDataReader["ni_resp_date"].ToString();
                            ccSAF.ni_rep_status = oleDbSelectDataReader["ni_rep_status"].ToString();
                            ccSAF.ni_rep_error_cd = oleDbSelectDataReader["ni_rep_error_cd"].ToString();
                            ccSAF.ni_rep_error_desc = oleDbSelectDataReader["ni_rep_error_desc"].ToString();
                            ccSAF.ni_rep_trace = oleDbSelectDataReader["ni_rep_trace"].ToString();
                            ccSAF.ni_rep_data_error = oleDbSelectDataReader["ni_rep_data_error"].ToString();
                            ccSAF.ni_rep_type = oleDbSelectDataReader["ni_rep_type"].ToString();
                            ccSAF.ni_trans_ref_id = oleDbSelectDataReader["ni_trans_ref_id"].ToString();
                            ccSAF.recordid = Convert.ToInt32(oleDbSelectDataReader["recordid"].ToString());
                            ccSAF.retry_count = Convert.ToInt32(oleDbSelectDataReader["retry_count"].ToString());
                            ccSAF.last_retry_time = oleDbSelectDataReader["last_retry_time"].ToString();
                            ccSAF.original_icm_stan = oleDbSelectDataReader["original_icm_stan"].ToString();
                            ccSAF.original_icm_date = oleDbSelectDataReader["original_icm_date"].ToString();
                            ccSAF.is_processed = oleDbSelectDataReader["is_processed"].ToString();
                            ccSAF.card_currency = oleDbSelectDataReader["card_currency"].ToString();
                            ccSAFList.Add(ccSAF);
                        }
                    }
                    else
                    {
                        Logger.logDebug(this.ModuleName, METHOD_NAME, "No record found", Logger.LOGLEVEL.DEBUGINF);
                    }
                    oleDbSelectDataReader.Close();
                }
                else
                {
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "No Records Founds", Logger.LOGLEVEL.DEBUGINF);
                }
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                return ccSAFList;

            }
            catch (Exception Ex)
            {
                if (oleDbSelectDataReader != null)
                    oleDbSelectDataReader.Close();

                Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                if (Ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                throw Ex;
            }
            finally
            {
                try
                {
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "disposing data reader", Logger.LOGLEVEL.DEBUGINF);
                    oleDbSelectDataReader.Dispose();
                }
                catch (Exception Ex)
                {
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "Exception      : " + Ex.Message, Logger.LOGLEVEL.DEBUGINF);
                    if (Ex.InnerException != null)
                        Logger.logDebug(this.ModuleName, METHOD_NAME, "Inner Exception: " + Ex.InnerException.Message, Logger.LOGLEVEL.DEBUGINF);
                    Logger.logDebug(this.ModuleName, METHOD_NAME, "**********Exiting Method**********", Logger.LOGLEVEL.DEBUGINF);
                }
            }
        }
        private string prepareSearchStatement(List<CCSAFStatus> _ccSAFStatusList = null)
        {
            String sqlQuery = "SELECT * FROM ni_credit_crd_payment " +
                                 " WHERE -1 = -1 ";
            if (recordid > 0)
                sqlQuery += " AND recordid = " + recordid.ToString() ;
  
            if (_ccSAFStatusList != null)
            {
                string sStatus = String.Join(",", _ccSAFStatusList.Select(a => "'" + a.ToString() + "'"));
                sqlQuery += " AND is_processed NOT IN (" + sStatus + ")";
            }
            return sqlQuery;
        }
        private string prepareSearchStatementForProcessing(List<CCSAFStatus> _ccSAFStatusList = null)
        {
            int batchSize = Convert.ToInt32(ConfigurationManager.AppSettings["NI_SAF_BATCH_SIZE"].ToString());
            string retrieveStatus = ConfigurationManager.AppSettings["NI_SAF_RETRIEVE_STATUS"].ToString();
            int maxRetryCount = Convert.ToInt32(ConfigurationManager.AppSettings["NI_SAF_MAX_RETRY_COUNT"].ToString());
            String sqlQuery = "SELECT * FROM ni_credit_crd_payment "
                                + " WHERE retry_count < " + maxRetryCount.ToString() ;
            if (retrieveStatus != null && retrieveStatus != "")
            {
                sqlQuery += " AND is_processed IN (" + retrieveStatus + ")";
            }
            if (_ccSAFStatusList != null)
            {
                string sStatus = String.Join(",", _ccSAFStatusList.Select(a => "'" + a.ToString() + "'"));
                sqlQuery += " AND is_processed NOT IN (" + sStatus + ")";
            }
            sqlQuery += " AND ROWNUM <= " + batchSize.ToString();
            return sqlQuery;
        }
        private string prepareUpdateStatement()
        {
            String sqlBase = "UPDATE ni_credit_crd_payment";
            String sqlQuery = sqlBase + " SET" ;

            if (is_processed != null || is_processed != "")
            {
                sqlBase = " is_processed =";
                sqlQuery += sqlBase + " \'" + is_processed + "\'";
            }

            if (last_retry_time != null && last_retry_time != "" )
            {
                sqlBase = ", last_retry_time = ";
                sqlQuery += sqlBase + " " + last_retry_time;
            }
            if (retry_count > 0)
            {
                sqlBase = ", retry_count = ";
                sqlQuery += sqlBase + " " + retry_count.ToString();
            }
            if (ni_rep_error_cd != null && ni_rep_error_cd != "")
            {
                sqlBase = ", ni_rep_error_cd =";
                sqlQuery += sqlBase + " \'" + ni_rep_error_cd.Replace("\'", " ") + "\'";
            }
            if (ni_rep_error_desc != null && ni_rep_error_desc != "")
            {
                ni_rep_error_desc = ni_rep_error_desc.Replace("\'", " ");
                if (ni_rep_error_desc.Length > 200)
                    ni_rep_error_desc = ni_rep_error_desc.Substring(0, 200);
                sqlBase = ", ni_rep_error_desc =";
                sqlQuery += sqlBase + " \'" + ni_rep_error_desc + "\'";
            }
            if (ni_resp_date != null && ni_resp_date != "")
            {
                sqlBase = ", ni_resp_date = ";
                sqlQuery += sqlBase + " " + ni_resp_date;
            }
            if (ni_rep_status != null && ni_rep_status != "")
            {
                sqlBase = ", ni_rep_status =";
                sqlQuery += sqlBase + " \'" + ni_rep_status.Replace("\'", " ") + "\'";
            }
            if (original_icm_date != null && original_icm_date != "")
            {
                sqlBase = ", original_icm_date =";
                sqlQuery += sqlBase + " \'" + original_icm_date.Replace("\'", " ") + "\'";
            }
            if (original_icm_stan != null && original_icm_stan != "")
            {
                sqlBase = ", original_icm_stan =";
                sqlQuery += sqlBase + " \'" + original_icm_stan.Replace("\'", " ") + "\'";
            }
            if (ni_trans_ref_id != null && ni_trans_ref_id != "")
            {
                sqlBase = ", ni_trans_ref_id =";
                sqlQuery += sqlBase + " \'" + ni_trans_ref_id.Replace("\'", " ") + "\'";
            }
            return sqlQuery;
        }
        private string prepareUpdatePrimaryWhereClause()
        {
            if( recordid <= 0 )
                throw new Exception("recordid Not Found");

            string sqlWhere = " WHERE recordid = " + recordid.ToString();
            return sqlWhere;
        }
    }
    [XmlRoot("Card")]
    public class CreditCard
    {
        
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CreditCardMiniStatement {
        
        private string dateField;
        
        private string amountField;
        
        private string running_balanceField;
        
        private string debit_credit_flagField;
        
        private string descriptionField;
        
        private string post_dateField;

        private string ref_idField;

        private string narrative_1Field;
        private string narrative_2Field;
        private string narrative_3Field;
        private string narrative_4Field;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string running_balance {
            get {
                return this.running_balanceField;
            }
            set {
                this.running_balanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string debit_credit_flag {
            get {
                return this.debit_credit_flagField;
            }
            set {
                this.debit_credit_flagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string post_date {
            get {
                return this.post_dateField;
            }
            set {
                this.post_dateField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ref_id
        {
            get
            {
                return this.ref_idField;
            }
            set
            {
                this.ref_idField = value;
            }
        }
         [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string narrative_1
        {
            get
            {
                return this.narrative_1Field;
            }
            set
            {
                this.narrative_1Field = value;
            }
        }
         [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string narrative_2
        {
            get
            {
                return this.narrative_2Field;
            }
            set
            {
                this.narrative_2Field = value;
            }
        }
         [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string narrative_3
        {
            get
            {
                return this.narrative_3Field;
            }
            set
            {
                this.narrative_3Field = value;
            }
        }
         [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string narrative_4
        {
            get
            {
                return this.narrative_4Field;
            }
            set
            {
                this.narrative_4Field = value;
            }
        }
    }
}
