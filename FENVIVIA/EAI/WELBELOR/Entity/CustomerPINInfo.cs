/*
 * Maps rows of CUSTOMER_PIN_INFO, joined with its pin type, customer status and customer type
 * lookups, to and from objects whose properties double as XML and data-contract members.
 * GetRecords turns the non-null filter properties into a SELECT and returns one new object per
 * row. Add and Update build an INSERT or UPDATE from the non-empty properties of the current
 * object and run it through OledbSqlHelper. Text values are quoted inline with doubled single
 * quotes, while dates and retry counts bind as @p0, @p1, ... from statementValues, so each
 * statement must be built right before it runs. Every public method reads the connection settings
 * again, logs its steps at TRACE level and rethrows any exception after logging it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Configuration;
using System.Reflection;
using FENVIVIA.Core;
using FENVIVIA.Core.DataBase;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Common;


namespace FENVIVIA.EAI.WELBELOR.Entity
{
    public class CustomerPINInfo
    {
        /// <summary>
        /// Set to the class name at the start of each public method and passed as the module
        /// argument of every log call; empty until then.
        /// </summary>
        string ModuleName = "";
        /// <summary>
        /// These initializers run whenever any instance is built, including each row object
        /// GetRecords creates, so a missing NCRODS connection string throws at construction. The
        /// public methods read both settings again before connecting.
        /// </summary>
        bool bNCRODSConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]);
        string ODSConnString = ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString;
        Logger Logger = new Logger();

        /// <summary>
        /// Filled from the ID column by GetRecords; Add and Update never write it, and updates
        /// match on IDENTITY_NUMBER instead.
        /// </summary>
        [DataMember]
        [XmlElement(ElementName = "id")]
        public int ID { get; set; }
  
        /// <summary>
        /// Contract and XML names differ from the property name here: IdentityNumber in the data
        /// contract, CustomerID in XML.
        /// </summary>
        [DataMember(Name = "IdentityNumber")]
        [XmlElement(ElementName = "CustomerID")]
        public string IDENTITY_NUMBER { get; set; }

        [DataMember]
        [XmlElement(ElementName = "CustTypeCode")]
        public string CUST_TYPE_CODE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "CustTypeDesc")]
        public string CUST_TYPE_CODE_DESC { get; set; }

        [DataMember]
        [XmlElement(ElementName = "PinTypeCode")]
        public string PIN_TYPE_CODE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "PinTypeDesc")]
        public string PIN_TYPE_CODE_DESC { get; set; }

        [DataMember]
        [XmlElement(ElementName = "CustStatusCode")]
        public string CUSTOMER_STATUS_CODE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "CustStatusDesc")]
        public string CUSTOMER_STATUS_CODE_DESC { get; set; }

        /// <summary>
        /// Not a table column. GetRecords computes it as MAX_IVR_RETRIES minus
        /// UTILIZED_IVR_RETRIES, so a maximum of 5 with 2 used gives 3; Add and Update ignore it.
        /// </summary>
        [DataMember]
        [XmlElement(ElementName = "AvailableIVRRetries")]
        public string AVAILABLE_IVR_RETRIES { get; set; }

        /// <summary>
        /// Has no attributes, so XmlSerializer writes it under its own name when set. Update writes
        /// it either as a number or as the expression UTILIZED_IVR_RETRIES + 1, and GetRecords
        /// never fills it.
        /// </summary>
        public string UTILIZED_IVR_RETRIES { get; set; }

        /// <summary>
        /// Set by GetRecords from the stored column. Add takes the stored limit from configuration
        /// rather than from this property, and Update does not write it.
        /// </summary>
        public string MAX_IVR_RETRIES { get; set; }

        /// <summary>
        /// Dates are held as text. GetRecords stores the reader value's ToString form, which is an
        /// empty string for NULL. Add and Update convert non-empty values with Convert.ToDateTime
        /// under the current culture, unless the text is GETDATE().
        /// </summary>
        [DataMember]
        [XmlElement(ElementName = "LastPinChangeDate")]
        public string LAST_PIN_CHANGE_DATE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "LastPinEntryDate")]
        public string LAST_PIN_ENTRY_DATE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "LastAuthDate")]
        public string LAST_SUCCESFUL_AUTH_DATE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "LastPinGenerationDate")]
        public string LAST_PIN_GENERATION_DATE { get; set; }

        [DataMember]
        [XmlElement(ElementName = "LastStatusUpdateDate")]
        public string LAST_STATUS_UPDATE_DATE { get; set; }

        /// <summary>
        /// These audit fields are excluded from XML and filled by GetRecords. The statements set
        /// the by-columns themselves and default the user name to SYSTEM GENERATED when it is
        /// empty.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public string CREATED_BY { get; set; }

        [DataMember]
        [XmlIgnore]
        public string CREATED_ON { get; set; }

        [DataMember]
        [XmlIgnore]
        public string UPDATED_BY { get; set; }

        [DataMember]
        [XmlIgnore]
        public string UPDATED_ON { get; set; }

        [DataMember]
        [XmlIgnore]
        public string IS_DELETED { get; set; }

        [DataMember]
        [XmlIgnore]
        public string DELETED_BY { get; set; }

        [DataMember]
        [XmlIgnore]
        public string DELETED_ON { get; set; }

        [DataMember]
        [XmlIgnore]
        public string AUTHORIZED_BY { get; set; }

        [DataMember]
        [XmlIgnore]
        public string AUTHORIZED_ON { get; set; }


        /// <summary>
        /// No query in this class reads or writes it; it travels only in the serialized forms.
        /// </summary>
        [DataMember(Name = "PIN")]
        [XmlElement(ElementName = "PIN")]
        public string PIN { get; set; }
        

        /// <summary>
        /// Has no XML attribute, so XmlSerializer uses its property name; no query here reads or
        /// writes it.
        /// </summary>
        [DataMember]
        public string TransferFlag { get; set; }

        /// <summary>
        /// Doubles every single quote so the value fits inside a '...' SQL literal, so AB'C becomes
        /// AB''C. Every caller passes a non-null value, either by checking first or by defaulting
        /// the field.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value.Replace("'", "''");
        }

        // The values that the INSERT or UPDATE being prepared binds as @p0, @p1, ...
        private List<object> statementValues = new List<object>();

        // A date or a retry count for the INSERT or UPDATE. GETDATE() and the retry increment are SQL that the
        // callers set on purpose; any other value binds as a parameter.
        private string statementValue(string value, bool isDate)
        {
            // The match is on the trimmed, upper-cased text, so getdate() also matches, but the
            // original text is what gets returned. UTILIZED_IVR_RETRIES+1 written without spaces
            // does not match and goes on to Convert.ToInt32, which throws a FormatException.
            string sql = value.Trim().ToUpper();
            if (sql == "GETDATE()" || sql == "UTILIZED_IVR_RETRIES + 1")
                return value;
            // The placeholder index is the value's list position. With two dates bound, the first
            // returns @p0 and the second @p1, which is why the prepare methods clear the list
            // before each statement.
            statementValues.Add(isDate ? (object)Convert.ToDateTime(value) : Convert.ToInt32(value));
            return "@p" + (statementValues.Count - 1);
        }

        private string prepareSearchWhereClause()
        {
            // -1 = -1 is always true, so every optional filter can begin with AND. Soft-deleted
            // rows are always excluded.
            string strwhereClause = " WHERE  -1 = -1 AND CP.IS_DELETED <> 1";

            // Only null skips a filter; an empty string still adds a condition and matches rows
            // whose column is empty.
            if (IDENTITY_NUMBER != null)
                strwhereClause = strwhereClause + " AND CP.IDENTITY_NUMBER = '" + EscapeSqlValue(IDENTITY_NUMBER) + "'";

            if (CUST_TYPE_CODE != null)
                strwhereClause = strwhereClause + " AND CP.CUST_TYPE_CODE = '" + EscapeSqlValue(CUST_TYPE_CODE) + "'";

            if (PIN_TYPE_CODE != null)
                strwhereClause = strwhereClause + " AND CP.PIN_TYPE_CODE = '" + EscapeSqlValue(PIN_TYPE_CODE) + "'";

            if (CUSTOMER_STATUS_CODE != null)
                strwhereClause = strwhereClause + " AND CP.CUSTOMER_STATUS_CODE = '" + EscapeSqlValue(CUSTOMER_STATUS_CODE) + "'";

            return strwhereClause;
        }
        /// <summary>
        /// Searches with this object's non-null filter properties and returns one new object per
        /// matching row. When nothing matches it returns null, not an empty array.
        /// </summary>
        public CustomerPINInfo[] GetRecords()
        {

            string strMethodName = MethodBase.GetCurrentMethod().Name;
            CustomerPINInfo[] Output = null;
            DbDataReader dbReader = null;

            this.ModuleName = this.GetType().Name;

            try
            {
                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Entered Method**********", Logger.LOGLEVEL.TRACE);

                // Reads the settings again here instead of relying on the values captured by the
                // field initializers.
                bNCRODSConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]);

                ODSConnString = ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString;

                OledbSqlHelper dbHelper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);

                string strwhereClause = prepareSearchWhereClause();

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Retrieve Select :" + strwhereClause, Logger.LOGLEVEL.TRACE);

                // CT and PT both have a TYPE_CODE_DESC column, so the pin type's copy is aliased
                // PIN_TYPE_CODE_DESC to keep the reader's column names distinct. CT.TYPE_CODE_DESC
                // is read back as TYPE_CODE_DESC.
                string ResultColumns = @"CP.ID " +
                ",CP.IDENTITY_NUMBER " +
                ",CP.CUST_TYPE_CODE " +
                ",CT.TYPE_CODE_DESC " +
                ",CP.PIN_TYPE_CODE " +
                ",PT.TYPE_CODE_DESC AS PIN_TYPE_CODE_DESC" +
                ",CP.CUSTOMER_STATUS_CODE " +
                ",CS.STATUS_CODE_DESC" +
                ",MAX_IVR_RETRIES - UTILIZED_IVR_RETRIES AS AVAILABLE_IVR_RETRIES " +
                ",CP.MAX_IVR_RETRIES" +
                ",CP.LAST_PIN_CHANGE_DATE " +
                ",CP.LAST_PIN_ENTRY_DATE " +
                ",CP.LAST_SUCCESFUL_AUTH_DATE " +
                ",CP.LAST_PIN_GENERATION_DATE " +
                ",CP.LAST_STATUS_UPDATE_DATE " +
                ",CP.CREATED_BY " +
                ",CP.CREATED_ON " +
                ",CP.UPDATED_BY " +
                ",CP.UPDATED_ON " +
                ",CP.IS_DELETED " +
                ",CP.DELETED_BY " +
                ",CP.DELETED_ON " +
                ",CP.AUTHORIZED_BY " +
                ",CP.AUTHORIZED_ON";

                // The tables are listed with commas and joined through WHERE equalities, so a pin
                // row whose pin type, customer type or status has no lookup row is left out. The
                // join conditions are appended after the filter clause, which ends without a
                // trailing AND.
                string Select = "SELECT " +
                ResultColumns +
                " FROM CUSTOMER_PIN_INFO CP, PIN_TYPE PT, CUSTOMER_STATUS CS, CUSTOMER_TYPE CT " +
                strwhereClause +
                " AND PIN_TYPE_CODE = PT.TYPE_CODE" +
                " AND CUST_TYPE_CODE = CT.TYPE_CODE" +
                " AND CUSTOMER_STATUS_CODE = CS.STATUS_CODE";

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Executing Query : " + Select, Logger.LOGLEVEL.TRACE);

                // Called with the SQL text alone; every filter value is already inlined in it.
                dbReader = dbHelper.ExecuteReader(Select);

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Query executed. Retrieving Values", Logger.LOGLEVEL.TRACE);

                List<CustomerPINInfo> lstOutput = new List<CustomerPINInfo>();

                // A null reader and a reader without rows both leave Output null.
                if (dbReader != null)
                {
                    if (dbReader.HasRows)
                    {
                        while (dbReader.Read() == true)
                        {
                            // Each row becomes a fresh instance, so its field initializers read
                            // the configuration and create a Logger again.
                            CustomerPINInfo objOut = new CustomerPINInfo();
                            // ID goes through Convert.ToInt32, which throws on a NULL value. Every
                            // other column uses ToString, which turns NULL into an empty string.
                            objOut.ID = Convert.ToInt32(dbReader["ID"]);
                            objOut.IDENTITY_NUMBER = dbReader["IDENTITY_NUMBER"].ToString();
                            objOut.CUST_TYPE_CODE = dbReader["CUST_TYPE_CODE"].ToString();
                            objOut.CUST_TYPE_CODE_DESC = dbReader["TYPE_CODE_DESC"].ToString();
                            objOut.PIN_TYPE_CODE = dbReader["PIN_TYPE_CODE"].ToString();
                            objOut.PIN_TYPE_CODE_DESC = dbReader["PIN_TYPE_CODE_DESC"].ToString();
                            objOut.CUSTOMER_STATUS_CODE = dbReader["CUSTOMER_STATUS_CODE"].ToString();
                            objOut.CUSTOMER_STATUS_CODE_DESC = dbReader["STATUS_CODE_DESC"].ToString();
                            objOut.AVAILABLE_IVR_RETRIES = dbReader["AVAILABLE_IVR_RETRIES"].ToString();
                            // UTILIZED_IVR_RETRIES is not selected, so it stays null on returned
                            // objects, as do PIN and TransferFlag.
                            objOut.MAX_IVR_RETRIES = dbReader["MAX_IVR_RETRIES"].ToString();
                            objOut.LAST_PIN_CHANGE_DATE = dbReader["LAST_PIN_CHANGE_DATE"].ToString();
                            objOut.LAST_PIN_ENTRY_DATE = dbReader["LAST_PIN_ENTRY_DATE"].ToString();
                            objOut.LAST_SUCCESFUL_AUTH_DATE = dbReader["LAST_SUCCESFUL_AUTH_DATE"].ToString();
                            objOut.LAST_PIN_GENERATION_DATE = dbReader["LAST_PIN_GENERATION_DATE"].ToString();
                            objOut.LAST_STATUS_UPDATE_DATE = dbReader["LAST_STATUS_UPDATE_DATE"].ToString();
                            objOut.CREATED_BY = dbReader["CREATED_BY"].ToString();
                            objOut.CREATED_ON = dbReader["CREATED_ON"].ToString();
                            objOut.UPDATED_BY = dbReader["UPDATED_BY"].ToString();
                            objOut.UPDATED_ON = dbReader["UPDATED_ON"].ToString();
                            objOut.IS_DELETED = dbReader["IS_DELETED"].ToString();
                            objOut.DELETED_BY = dbReader["DELETED_BY"].ToString();
                            objOut.DELETED_ON = dbReader["DELETED_ON"].ToString();
                            objOut.AUTHORIZED_BY = dbReader["AUTHORIZED_BY"].ToString();
                            objOut.AUTHORIZED_ON = dbReader["AUTHORIZED_ON"].ToString();

                            // Traces every mapped value of the row at TRACE level.
                            Logger.logDebug(this.ModuleName, strMethodName,
                 "ID\t\t\t\t:" + objOut.ID.ToString(), Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "IDENTITY_NUMBER\t\t:" + objOut.IDENTITY_NUMBER, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "CUST_TYPE_CODE\t\t    \t:" + objOut.CUST_TYPE_CODE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "PIN_TYPE_CODE\t\t    \t:" + objOut.PIN_TYPE_CODE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "CUSTOMER_STATUS_CODE\t    \t:" + objOut.CUSTOMER_STATUS_CODE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "AVAILABLE_IVR_RETRIES\t    \t:" + objOut.AVAILABLE_IVR_RETRIES, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "LAST_PIN_CHANGE_DATE\t\t:" + objOut.LAST_PIN_CHANGE_DATE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "LAST_PIN_ENTRY_DATE\t        :" + objOut.LAST_PIN_ENTRY_DATE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "LAST_SUCCESFUL_AUTH_DATE       :" + objOut.LAST_SUCCESFUL_AUTH_DATE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "LAST_PIN_GENERATION_DATE       :" + objOut.LAST_PIN_GENERATION_DATE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "LAST_STATUS_UPDATE_DATE       :" + objOut.LAST_STATUS_UPDATE_DATE, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "CREATED_BY\t\t        :" + objOut.CREATED_BY, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "CREATED_ON\t\t        :" + objOut.CREATED_ON, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "UPDATED_BY\t\t        :" + objOut.UPDATED_BY, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "UPDATED_ON\t\t        :" + objOut.UPDATED_ON, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "IS_DELETED\t\t        :" + objOut.IS_DELETED, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "DELETED_BY\t\t        :" + objOut.DELETED_BY, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "DELETED_ON\t\t        :" + objOut.DELETED_ON, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "AUTHORIZED_BY\t\t        :" + objOut.AUTHORIZED_BY, Logger.LOGLEVEL.TRACE);
                            Logger.logDebug(this.ModuleName, strMethodName,
                                "AUTHORIZED_ON\t\t        :" + objOut.AUTHORIZED_ON, Logger.LOGLEVEL.TRACE);

                            lstOutput.Add(objOut);
                        }

                        // The array is built only after the last row is read, so an exception
                        // partway through returns no rows at all.
                        Output = lstOutput.ToArray();
                        lstOutput = null;
                    }
                    else
                    {
                        Logger.logDebug(this.ModuleName, strMethodName,
                        "No record found", Logger.LOGLEVEL.TRACE);
                    }
                    // Closes the reader on the normal path; the catch block closes it when an
                    // exception follows its opening.
                    dbReader.Close();
                }
                else
                {
                    Logger.logDebug(this.ModuleName, strMethodName,
                    "No Records Founds", Logger.LOGLEVEL.TRACE);
                }

                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Exiting Method**********", Logger.LOGLEVEL.TRACE);

                return Output;
            }
            catch (Exception ex)
            {
                // Closes the reader, logs the message and any inner message, then rethrows the
                // same exception object to the caller.
                if (dbReader != null)
                    dbReader.Close();

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Exception      : " + ex.Message, Logger.LOGLEVEL.TRACE);

                if (ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, strMethodName,
                        "Inner Exception: " + ex.InnerException.Message, Logger.LOGLEVEL.TRACE);

                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Exiting Method**********", Logger.LOGLEVEL.TRACE);

                throw ex;
            }
        }

        /// <summary>
        /// Inserts a row from this object's properties and returns the helper's result. It throws
        /// when IDENTITY_NUMBER is null or empty, before any connection is made.
        /// </summary>
        public bool Add()
        {
            string strMethodName = MethodBase.GetCurrentMethod().Name;
            this.ModuleName = this.GetType().Name;
            bool bRetValue = false;

            try
            {
                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Entered Method**********", Logger.LOGLEVEL.TRACE);

                // Has to run before ExecuteNonQuery, because it clears statementValues and fills
                // it with the values its @p placeholders refer to.
                string Query = prepareInsertStatement();

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Executing Query : " + Query, Logger.LOGLEVEL.TRACE);

                bNCRODSConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]);

                ODSConnString = ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString;

                OledbSqlHelper dbHelper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Inserting", Logger.LOGLEVEL.TRACE);

                // ToArray keeps placeholder order, so @p0 is the first element.
                bRetValue = dbHelper.ExecuteNonQuery(Query, statementValues.ToArray());

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Insert Result: " + bRetValue.ToString(), Logger.LOGLEVEL.TRACE);

                return bRetValue;
            }
            catch (Exception ex)
            {
                Logger.logDebug(this.ModuleName, strMethodName,
                    "Exception      : " + ex.Message, Logger.LOGLEVEL.TRACE);

                if (ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, strMethodName,
                        "Inner Exception: " + ex.InnerException.Message, Logger.LOGLEVEL.TRACE);

                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Exiting Method**********", Logger.LOGLEVEL.TRACE);

                throw ex;
            }
        }

        private string prepareInsertStatement()
        {
            string InsertClause = @" INSERT INTO CUSTOMER_PIN_INFO (";
            // Cleared here so the placeholder numbers for this statement restart at @p0.
            statementValues.Clear();

            string ValueClause = @" VALUES(";

            // IDENTITY_NUMBER is required and always comes first, which is why every later column
            // can begin with a comma.
            if ((IDENTITY_NUMBER != null) && (IDENTITY_NUMBER != ""))
            {
                InsertClause = InsertClause + "IDENTITY_NUMBER";
                ValueClause = ValueClause + " '" + EscapeSqlValue(IDENTITY_NUMBER) + "'" ;
            }
            else
            {
                //error condition. IDENTITY_NUMBER is a required field
                throw new Exception("Identity Number not found");
            }

            if ((CUST_TYPE_CODE != null) && (CUST_TYPE_CODE != ""))
            {
                InsertClause = InsertClause + ", CUST_TYPE_CODE";
                ValueClause = ValueClause + ", '" + EscapeSqlValue(CUST_TYPE_CODE) + "'";
            }

            // The retry limit comes from configuration, never from MAX_IVR_RETRIES on the object.
            // The setting's text is inserted unquoted, so it has to be a SQL number.
            InsertClause = InsertClause + ", MAX_IVR_RETRIES";

            // CUST_TYPE_CODE is compared with the string form of each CUST_TYPE member's
            // GetHashCode. A null or unmatched code falls through to the general MAX_IVR_RETRIES
            // setting.
            if (CUST_TYPE_CODE == CUST_TYPE.NEW.GetHashCode().ToString())
            {
                ValueClause = ValueClause + ", " + ConfigurationManager.AppSettings["MAX_IVR_RETRIES_NEW"];
            }
            else if (CUST_TYPE_CODE == CUST_TYPE.NEW_WITH_PIN.GetHashCode().ToString())
            {
                ValueClause = ValueClause + ", " + ConfigurationManager.AppSettings["MAX_IVR_RETRIES_NEW_WITH_PIN"];
            }
            else
            {
                ValueClause = ValueClause + ", " + ConfigurationManager.AppSettings["MAX_IVR_RETRIES"];
            }

            InsertClause = InsertClause + ", UTILIZED_IVR_RETRIES";
            // Every new row starts with no retries used.
            ValueClause = ValueClause + ", " + 0;

            if ((PIN_TYPE_CODE != null) && (PIN_TYPE_CODE != ""))
            {
                InsertClause = InsertClause + ", PIN_TYPE_CODE";
                ValueClause = ValueClause + ", '" + EscapeSqlValue(PIN_TYPE_CODE) + "'";
            }

            if ((CUSTOMER_STATUS_CODE != null) && (CUSTOMER_STATUS_CODE != ""))
            {
                InsertClause = InsertClause + ", CUSTOMER_STATUS_CODE";
                ValueClause = ValueClause + ", '" + EscapeSqlValue(CUSTOMER_STATUS_CODE) + "'";
            }

            // Date columns go through statementValue, so each one becomes a bound @p parameter
            // unless its text is GETDATE().
            if ((LAST_PIN_CHANGE_DATE != null) && (LAST_PIN_CHANGE_DATE != ""))
            {
                InsertClause = InsertClause + ", LAST_PIN_CHANGE_DATE";
                ValueClause = ValueClause + ", " + statementValue(LAST_PIN_CHANGE_DATE, true);
            }

            if ((LAST_PIN_ENTRY_DATE != null) && (LAST_PIN_ENTRY_DATE != ""))
            {
                InsertClause = InsertClause + ", LAST_PIN_ENTRY_DATE";
                ValueClause = ValueClause + ", " + statementValue(LAST_PIN_ENTRY_DATE, true);
            }

            if ((LAST_SUCCESFUL_AUTH_DATE != null) && (LAST_SUCCESFUL_AUTH_DATE != ""))
            {
                InsertClause = InsertClause + ", LAST_SUCCESFUL_AUTH_DATE";
                ValueClause = ValueClause + ", " + statementValue(LAST_SUCCESFUL_AUTH_DATE, true);
            }

            if ((LAST_PIN_GENERATION_DATE != null) && (LAST_PIN_GENERATION_DATE != ""))
            {
                InsertClause = InsertClause + ", LAST_PIN_GENERATION_DATE";
                ValueClause = ValueClause + ", " + statementValue(LAST_PIN_GENERATION_DATE, true);
            }

            if ((LAST_STATUS_UPDATE_DATE != null) && (LAST_STATUS_UPDATE_DATE != ""))
            {
                InsertClause = InsertClause + ", LAST_STATUS_UPDATE_DATE";
                ValueClause = ValueClause + ", " + statementValue(LAST_STATUS_UPDATE_DATE, true);
            }

            if ((AUTHORIZED_BY != null) && (AUTHORIZED_BY != ""))
            {
                InsertClause = InsertClause + ", AUTHORIZED_BY";
                ValueClause = ValueClause + ", '" + EscapeSqlValue(AUTHORIZED_BY) + "'";
            }

            // Assigns the default to the object's own CREATED_BY, so it remains visible on this
            // instance after Add.
            if ((this.CREATED_BY == null) || (this.CREATED_BY == ""))
            {
                this.CREATED_BY = "SYSTEM GENERATED";
            }

            InsertClause = InsertClause + ", CREATED_BY"
                                        + ", CREATED_ON";
            // CREATED_ON always comes from the database clock through getdate(), whatever the
            // object's CREATED_ON holds.
            ValueClause = ValueClause + ", '" + EscapeSqlValue(this.CREATED_BY) + "'"
                                      + ", getdate()";

            InsertClause += ")";
            ValueClause += ")";

            return InsertClause + ValueClause;
        }

        /// <summary>
        /// Builds UPDATE ... SET from the non-empty properties only. Null and empty fields leave
        /// their columns unchanged, so no column can be cleared this way, and no WHERE clause is
        /// added here.
        /// </summary>
        private string prepareUpdateStatement()
        {
            string UpdateClause = @" UPDATE CUSTOMER_PIN_INFO SET";

            string UpdateStatement = UpdateClause;
            statementValues.Clear();

            // UPDATED_BY and UPDATED_ON are always set, so the SET list is never empty and every
            // later item can begin with a comma.
            if ((UPDATED_BY == null) || (UPDATED_BY == ""))
            {
                UPDATED_BY = "SYSTEM GENERATED";
            }

            UpdateClause = " UPDATED_BY =";
            UpdateStatement = UpdateStatement + UpdateClause + " '" + EscapeSqlValue(UPDATED_BY) + "'";

            UpdateClause = ", UPDATED_ON =";
            UpdateStatement = UpdateStatement + UpdateClause + " getdate()";


            if ((CUST_TYPE_CODE != null) && (CUST_TYPE_CODE != ""))
            {
                UpdateClause = ", CUST_TYPE_CODE=";
                UpdateStatement = UpdateStatement + UpdateClause + " '" + EscapeSqlValue(CUST_TYPE_CODE) + "'";
            }

            if ((PIN_TYPE_CODE != null) && (PIN_TYPE_CODE != ""))
            {
                UpdateClause = ", PIN_TYPE_CODE=";
                UpdateStatement = UpdateStatement + UpdateClause + " '" + EscapeSqlValue(PIN_TYPE_CODE) + "'";
            }

            if ((CUSTOMER_STATUS_CODE != null) && (CUSTOMER_STATUS_CODE != ""))
            {
                UpdateClause = ", CUSTOMER_STATUS_CODE=";
                UpdateStatement = UpdateStatement + UpdateClause + " '" + EscapeSqlValue(CUSTOMER_STATUS_CODE) + "'";
            }

            // Accepts either a number, bound as a parameter, or the exact text
            // UTILIZED_IVR_RETRIES + 1. Passing that text adds 1 to the stored count inside the
            // database.
            if ((UTILIZED_IVR_RETRIES != null) && (UTILIZED_IVR_RETRIES != ""))
            {
                UpdateClause = ", UTILIZED_IVR_RETRIES=";
                UpdateStatement = UpdateStatement + UpdateClause + " " + statementValue(UTILIZED_IVR_RETRIES, false);
            }

            if ((LAST_PIN_CHANGE_DATE != null) && (LAST_PIN_CHANGE_DATE != ""))
            {
                UpdateClause = ", LAST_PIN_CHANGE_DATE=";
                UpdateStatement = UpdateStatement + UpdateClause + " " + statementValue(LAST_PIN_CHANGE_DATE, true);
            }

            if ((LAST_PIN_ENTRY_DATE != null) && (LAST_PIN_ENTRY_DATE != ""))
            {
                UpdateClause = ", LAST_PIN_ENTRY_DATE=";
                UpdateStatement = UpdateStatement + UpdateClause + " " + statementValue(LAST_PIN_ENTRY_DATE, true);
            }

            if ((LAST_SUCCESFUL_AUTH_DATE != null) && (LAST_SUCCESFUL_AUTH_DATE != ""))
            {
                UpdateClause = ", LAST_SUCCESFUL_AUTH_DATE=";
                UpdateStatement = UpdateStatement + UpdateClause + " " + statementValue(LAST_SUCCESFUL_AUTH_DATE, true);
            }

            if ((LAST_PIN_GENERATION_DATE != null) && (LAST_PIN_GENERATION_DATE != ""))
            {
                UpdateClause = ", LAST_PIN_GENERATION_DATE=";
                UpdateStatement = UpdateStatement + UpdateClause + " " + statementValue(LAST_PIN_GENERATION_DATE, true);
            }

            if ((LAST_STATUS_UPDATE_DATE != null) && (LAST_STATUS_UPDATE_DATE != ""))
            {
                UpdateClause = ", LAST_STATUS_UPDATE_DATE=";
                UpdateStatement = UpdateStatement + UpdateClause + " " + statementValue(LAST_STATUS_UPDATE_DATE, true);
            }

            if ((AUTHORIZED_BY != null) && (AUTHORIZED_BY != ""))
            {
                UpdateClause = ", AUTHORIZED_BY=";
                UpdateStatement = UpdateStatement + UpdateClause + " '" + EscapeSqlValue(AUTHORIZED_BY) + "'";
            }

            return UpdateStatement;
        }

        /// <summary>
        /// Builds a soft delete that flags the row with IS_DELETED = 1 and stamps DELETED_BY and
        /// DELETED_ON. It returns no WHERE clause and leaves statementValues untouched.
        /// </summary>
        private string prepareDeleteStatement()
        {
            string UpdateClause = @" UPDATE CUSTOMER_PIN_INFO SET IS_DELETED = 1";

            string DeleteStatement = UpdateClause;

            if ((this.DELETED_BY == null) || (this.DELETED_BY == ""))
            {
                this.DELETED_BY = "SYSTEM GENERATED";
            }

            UpdateClause = " ,DELETED_BY =";
            DeleteStatement = DeleteStatement + UpdateClause + " '" + EscapeSqlValue(this.DELETED_BY) + "'";

            UpdateClause = ", DELETED_ON =";
            DeleteStatement = DeleteStatement + UpdateClause + " getdate()";

            return DeleteStatement;
        }

        /// <summary>
        /// Matches every row with this IDENTITY_NUMBER, whatever its IS_DELETED value. Only null
        /// throws, so an empty string yields IDENTITY_NUMBER = ''.
        /// </summary>
        private string prepareUpdateWhereClause()
        {
            string strwhereClause = " WHERE ";

            if (IDENTITY_NUMBER != null)
                strwhereClause = strwhereClause + " IDENTITY_NUMBER = '" + EscapeSqlValue(IDENTITY_NUMBER) + "'";
            else //error condition. IDENTITY_NUMBER is a required field
                throw new Exception("Missing Identity Number");

            return strwhereClause;
        }

        /// <summary>
        /// Updates the rows matching IDENTITY_NUMBER from the non-empty properties and returns the
        /// helper's result.
        /// </summary>
        public bool Update()
        {
            string strMethodName = MethodBase.GetCurrentMethod().Name;
            this.ModuleName = this.GetType().Name;
            bool bRetValue = false;

            try
            {
                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Entered Method**********", Logger.LOGLEVEL.TRACE);

                // The SET part has to be built first, because it clears statementValues and
                // registers the parameters; the WHERE clause adds none.
                string Update = prepareUpdateStatement();

                string whereClause = prepareUpdateWhereClause();

                string Query = Update + whereClause;

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Executing Query : " + Query, Logger.LOGLEVEL.TRACE);

                bNCRODSConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["NCRODSEncrypted"]);

                ODSConnString = ConfigurationManager.ConnectionStrings["NCRODS"].ConnectionString;

                OledbSqlHelper dbHelper = new OledbSqlHelper(ODSConnString, bNCRODSConnEncrypted, false, false);

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Updating", Logger.LOGLEVEL.TRACE);

                // Passes the collected values in @p order along with the combined statement text.
                bRetValue = dbHelper.ExecuteNonQuery(Query, statementValues.ToArray());

                Logger.logDebug(this.ModuleName, strMethodName,
                    "Update Result: " + bRetValue.ToString(), Logger.LOGLEVEL.TRACE);

                return bRetValue;
            }
            catch (Exception ex)
            {
                Logger.logDebug(this.ModuleName, strMethodName,
                    "Exception      : " + ex.Message, Logger.LOGLEVEL.TRACE);

                if (ex.InnerException != null)
                    Logger.logDebug(this.ModuleName, strMethodName,
                        "Inner Exception: " + ex.InnerException.Message, Logger.LOGLEVEL.TRACE);

                Logger.logDebug(this.ModuleName, strMethodName,
                    "**********Exiting Method**********", Logger.LOGLEVEL.TRACE);

                throw ex;
            }
        }
    }
}
