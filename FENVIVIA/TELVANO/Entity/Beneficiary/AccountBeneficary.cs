/*
 * Loads a customer's saved account beneficiaries and one nostro account number from the database
 * configured as AHBBENF, and carries the beneficiary fields as a data contract. GetRecords builds
 * a WHERE clause with prepareSearchWhereClause, runs SELECT * FROM PAYM through OledbSqlHelper,
 * and copies each row into a new AccountBeneficary. getNostroAcocunt runs a single-value lookup on
 * cocd. Every caller-supplied value placed in SQL text passes through EscapeSqlValue first. Both
 * query methods log under the static ModuleName, which each call resets to the runtime type name
 * before logging.
 */
using FENVIVIA.Core.DataBase;
using System;
using System.Data.Common;
using System.Configuration;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using FENVIVIA.Core;

namespace FENVIVIA.TELVANO.Entity.Beneficiary
{
    /// <summary>
    /// Only the DataMember properties are serialized; the connection fields, logger and ModuleName
    /// are not part of the contract.
    /// </summary>
    [DataContract]
    public class AccountBeneficary
    {
        /// <summary>
        /// Read from application settings whenever an instance is constructed, including the
        /// per-row items GetRecords creates; Convert.ToBoolean gives false for a missing key and
        /// throws FormatException for text other than true or false.
        /// </summary>
        bool bConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["AHBBENFEncrypted"]);
        /// <summary>
        /// A missing AHBBENF entry makes the indexer return null, so reading ConnectionString
        /// throws during construction.
        /// </summary>
        string ConnString = ConfigurationManager.ConnectionStrings["AHBBENF"].ConnectionString;
        Logger Logger = new Logger();
        /// <summary>
        /// Static, so it is shared by all instances; GetRecords and getNostroAcocunt overwrite it
        /// with GetType().Name before they log.
        /// </summary>
        private static string ModuleName = "AccountBeneficary";

        [DataMember]
        public string BeneficiaryName { get; set; }

        [DataMember]
        public string BeneficiaryAcountNumber { get; set; }

        [DataMember]
        public string BeneficiaryBankName { get; set; }

        [DataMember]
        public string BeneficiaryCurrency { get; set; }

        [DataMember]
        public string BeneficiaryAddress { get; set; }

        [DataMember]
        public string BeneficiaryState { get; set; }

        [DataMember]
        public string BeneficiaryBankCountry { get; set; }

        [DataMember]
        public string BeneficiaryBankCityZip { get; set; }

        [DataMember]
        public string BeneficiaryCountry { get; set; }

        /// <summary>
        /// GetRecords never fills this property, so it stays null on the items it returns.
        /// </summary>
        [DataMember]
        public string BeneficiaryBankId { get; set; }

        /// <summary>
        /// Doubles each single quote, e.g. O'Neil becomes O''Neil, so the value stays inside the
        /// quoted SQL literal it is placed in; null passes through and concatenation then renders
        /// it as nothing.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns only the WHERE part, starting with a space so GetRecords can append it directly
        /// after its FROM clause.
        /// </summary>
        private string prepareSearchWhereClause(string customerID, string BankID, bool bWithinTELVANO)
        {
            // The cust_id match uses the ID with a DC/ prefix, e.g. 12345 is compared as DC/12345.
            customerID = "DC/" + customerID;
            // The subquery maps the customer to the corp_id used in PAYM, and rows flagged deleted
            // are dropped; the text ends on the column name so the branch below supplies the
            // operator and value.
            string sSelectQuery = " where corp_id = (select bay_user_id from cusr where cust_id = '" + EscapeSqlValue(customerID) + "') and del_flg = 'N' " +
                                    "and BNF_BANK_ID";

            // False keeps beneficiaries at any bank other than BankID, e.g. BNF_BANK_ID!= 'X';
            // true keeps only those at BankID, e.g. BNF_BANK_ID= 'X'.
            if(bWithinTELVANO == false)
            {
                sSelectQuery += "!= '"+ EscapeSqlValue(BankID) +"'";
            }
            else
            {
                sSelectQuery += "= '" + EscapeSqlValue(BankID) + "'";
            }


           return sSelectQuery;
        }

        /// <summary>
        /// Returns null, not an empty array, when the reader is null or has no rows; otherwise one
        /// item per row in reader order. Any exception is logged with its inner message and
        /// rethrown.
        /// </summary>
        public AccountBeneficary[] GetRecords(string customerID, string BankID, bool bWithinTELVANO)
        {
            string sMethodName = MethodBase.GetCurrentMethod().Name;
            AccountBeneficary[] oResponse = null;
            DbDataReader oDataReader = null;

            ModuleName = this.GetType().Name;

            try
            {
                Logger.logDebug(ModuleName, sMethodName, "**********Entered Method**********", Logger.LOGLEVEL.Debug);

                OledbSqlHelper insOledbSqlHelper = new OledbSqlHelper(ConnString,
                               bConnEncrypted, false, false);

                string sWhereClause = prepareSearchWhereClause(customerID, BankID, bWithinTELVANO);
                Logger.logDebug(ModuleName, sMethodName, "Retrieve Select :" + sWhereClause, Logger.LOGLEVEL.Debug);

                string sQuery = "SELECT * FROM PAYM " + sWhereClause;
                Logger.logDebug(ModuleName, sMethodName, "Executing Query : " + sQuery, Logger.LOGLEVEL.Debug);

                oDataReader = insOledbSqlHelper.ExecuteReader(sQuery);
                Logger.logDebug(ModuleName, sMethodName, "Query executed. Retrieving Values", Logger.LOGLEVEL.Debug);
                List<AccountBeneficary> lsAccountBeneficiaryDetails = new List<AccountBeneficary>();
                
                if (oDataReader != null)
                {
                    if (oDataReader.HasRows)
                    {
                        while (oDataReader.Read())
                        {
                            // Each row gets its own instance; DBNull columns become empty strings
                            // through ToString.
                            AccountBeneficary objAccountBeneficiaryItem = new AccountBeneficary();
                            objAccountBeneficiaryItem.BeneficiaryAcountNumber = oDataReader["BNF_ACCT_ID"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryAddress = oDataReader["bnf_address_1"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryBankCityZip = oDataReader["bnf_bank_city_zip"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryBankCountry = oDataReader["bnf_bank_country"].ToString();
                            // The bank name is taken from FREE_FIELD_1 rather than from a column
                            // named for the bank.
                            objAccountBeneficiaryItem.BeneficiaryBankName = oDataReader["FREE_FIELD_1"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryCountry = oDataReader["bnf_cntry"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryCurrency = oDataReader["BNF_ACCT_CRN"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryName = oDataReader["BNF_NAME"].ToString();
                            objAccountBeneficiaryItem.BeneficiaryState = oDataReader["bnf_state"].ToString();

                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryAcountNumber\t\t:" + objAccountBeneficiaryItem.BeneficiaryAcountNumber, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryAddress\t\t:" + objAccountBeneficiaryItem.BeneficiaryAddress, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryBankCityZip\t\t:" + objAccountBeneficiaryItem.BeneficiaryBankCityZip, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryBankCountry\t\t:" + objAccountBeneficiaryItem.BeneficiaryBankCountry, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryBankName\t\t:" + objAccountBeneficiaryItem.BeneficiaryBankName, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryCountry\t\t:" + objAccountBeneficiaryItem.BeneficiaryCountry, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryCurrency\t\t:" + objAccountBeneficiaryItem.BeneficiaryCurrency, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryName\t\t:" + objAccountBeneficiaryItem.BeneficiaryName, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryState\t\t:" + objAccountBeneficiaryItem.BeneficiaryState, Logger.LOGLEVEL.Debug);

                            lsAccountBeneficiaryDetails.Add(objAccountBeneficiaryItem);
                        }

                        // The array is created only inside the HasRows branch, which is why a
                        // query with no rows yields null.
                        oResponse = lsAccountBeneficiaryDetails.ToArray();
                        lsAccountBeneficiaryDetails = null;
                    }
                    else
                    {
                        Logger.logDebug(ModuleName, sMethodName, "No record found", Logger.LOGLEVEL.Debug);
                    }
                    oDataReader.Close();
                }
                else
                {
                    Logger.logDebug(ModuleName, sMethodName, "No Records Founds", Logger.LOGLEVEL.Debug);
                }
                Logger.logDebug(ModuleName, sMethodName, "**********Exiting Method**********", Logger.LOGLEVEL.Debug);
                return oResponse;
            }
            catch (Exception ex)
            {
                // Closes a reader left open by a failure mid-read before the exception is logged
                // and rethrown.
                if (oDataReader != null)
                    oDataReader.Close();
                Logger.logDebug(ModuleName, sMethodName, "Exception      : " + ex.Message, Logger.LOGLEVEL.Debug);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, sMethodName, "Inner Exception: " + ex.InnerException.Message, Logger.LOGLEVEL.Debug);
                Logger.logDebug(ModuleName, sMethodName, "**********Exiting Method**********", Logger.LOGLEVEL.Debug);
                throw ex;
            }
        }

        /// <summary>
        /// Selects cd_desc, aliased nostro_acc_number, from the cocd row of code type NST matching
        /// the currency and bank, and returns whatever getSingleValue yields for that alias. The
        /// finally block logs the exit on both success and failure.
        /// </summary>
        public string getNostroAcocunt(string currency, string bankID)
        {
            string sMethodName = MethodBase.GetCurrentMethod().Name;
            string nostroAcc = "";

            ModuleName = this.GetType().Name;

            try
            {
                string sQuery = "select cd_desc as nostro_acc_number from cocd where code_type = 'NST' and cm_code = '" + EscapeSqlValue(currency) + "' and bank_id = '"+EscapeSqlValue(bankID)+"'";

                OledbSqlHelper inOledbSqlHelper = new OledbSqlHelper(ConnString,
                               bConnEncrypted, false, false);
                Logger.logDebug(ModuleName, sMethodName, "Executing Query : " + sQuery, Logger.LOGLEVEL.Debug);

                nostroAcc = inOledbSqlHelper.getSingleValue(sQuery, "nostro_acc_number");
                Logger.logDebug(ModuleName, sMethodName, "Nostro Account : " + nostroAcc, Logger.LOGLEVEL.Debug);

                return nostroAcc;
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, sMethodName, "Exception : " + ex.Message, Logger.LOGLEVEL.Debug);
                throw ex;
            }
            finally
            {
                Logger.logDebug(ModuleName, sMethodName, "**********Exiting Method**********", Logger.LOGLEVEL.Debug);
            }
        }
    }
}
