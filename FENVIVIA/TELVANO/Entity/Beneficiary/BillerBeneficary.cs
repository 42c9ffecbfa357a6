/*
 * Loads a customer's saved bill-payment beneficiaries from the cpay table in the AHBBENF database
 * and returns them as data-contract objects. prepareSearchQuery builds the full SELECT, and
 * GetRecords runs it through OledbSqlHelper and splits each row's consumer_cd into company code,
 * account type and consumer number. The customer ID passes through EscapeSqlValue before entering
 * the SQL text. Debug logging uses the static ModuleName, which each GetRecords call resets to the
 * runtime type name.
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
    [DataContract]
    public class BillerBeneficary
    {
        /// <summary>
        /// Read from configuration on each construction, which includes every per-row item
        /// GetRecords creates.
        /// </summary>
        bool bConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["AHBBENFEncrypted"]);
        string ConnString = ConfigurationManager.ConnectionStrings["AHBBENF"].ConnectionString;
        Logger Logger = new Logger();
        /// <summary>
        /// Static and shared by all instances; GetRecords replaces it with GetType().Name on every
        /// call.
        /// </summary>
        private static string ModuleName = "BillerBeneficary";

        [DataMember]
        public string BeneficiaryNickName { get; set; }

        [DataMember]
        public string UtilityCompanyCode { get; set; }

        [DataMember]
        public string UtilityAccountType { get; set; }

        [DataMember]
        public string ConsumerNo { get; set; }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted literal, e.g. A'B becomes
        /// A''B; null stays null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a complete SELECT whose aliases BENEFICIARY_NAME and BILLER_INFO are the column
        /// names GetRecords reads.
        /// </summary>
        private string prepareSearchQuery(string customerID)
        {
            // The cust_id lookup uses the DC/ prefix, e.g. 12345 is matched as DC/12345.
            customerID = "DC/" + customerID;
            // Rows are kept only when not deleted, consumer_cd is present, and the first five
            // characters of BNF_NIC_NAME differ from the TELVANO_BENF_NAME_EXC_STR setting, which
            // is inserted into the text as it stands.
            string sSelectQuery = "select BNF_NIC_NAME as BENEFICIARY_NAME, consumer_cd as BILLER_INFO from cpay where corp_id = (select bay_user_id from cusr where cust_id = '" + EscapeSqlValue(customerID) + "') " +
                                    "and del_flg = 'N' and consumer_cd IS NOT NULL and substr(BNF_NIC_NAME,1,5) != '"+ ConfigurationManager.AppSettings["TELVANO_BENF_NAME_EXC_STR"] + "'";
            return sSelectQuery;
        }

        /// <summary>
        /// Returns null when the reader is null or has no rows, otherwise one item per row in
        /// reader order; any exception is logged with its inner message and rethrown.
        /// </summary>
        public BillerBeneficary[] GetRecords(string customerID)
        {
            string sMethodName = MethodBase.GetCurrentMethod().Name;
            BillerBeneficary[] oResponse = null;
            DbDataReader oDataReader = null;

            ModuleName = this.GetType().Name;

            try
            {
                Logger.logDebug(ModuleName, sMethodName, "**********Entered Method**********", Logger.LOGLEVEL.Debug);

                OledbSqlHelper insOledbSqlHelper = new OledbSqlHelper(ConnString,
                               bConnEncrypted, false, false);

                string sQuery = prepareSearchQuery(customerID);
                Logger.logDebug(ModuleName, sMethodName, "Retrieve Select :" + sQuery, Logger.LOGLEVEL.Debug);
                Logger.logDebug(ModuleName, sMethodName, "Executing Query : " + sQuery, Logger.LOGLEVEL.Debug);

                oDataReader = insOledbSqlHelper.ExecuteReader(sQuery);
                Logger.logDebug(ModuleName, sMethodName, "Query executed. Retrieving Values", Logger.LOGLEVEL.Debug);
                List<BillerBeneficary> lsBillerBeneficiaryDetails = new List<BillerBeneficary>();

                if (oDataReader != null)
                {
                    if (oDataReader.HasRows)
                    {
                        while (oDataReader.Read())
                        {
                            BillerBeneficary objBillerBeneficiaryItem = new BillerBeneficary();
                            objBillerBeneficiaryItem.BeneficiaryNickName = oDataReader["BENEFICIARY_NAME"].ToString();

                            string sBillerInfo = oDataReader["BILLER_INFO"].ToString();
                            Logger.logDebug(ModuleName, sMethodName, "Biller Info\t\t:" + sBillerInfo, Logger.LOGLEVEL.Debug);

                            // BILLER_INFO is read as pipe-separated parts, e.g. ABC|PRE|998877
                            // gives company ABC, type PRE and consumer 998877; parts after the
                            // third are ignored, and fewer than three raises
                            // IndexOutOfRangeException, which the catch block logs and rethrows.
                            string[] sBillerSplit = sBillerInfo.Split('|');
                            objBillerBeneficiaryItem.UtilityCompanyCode = sBillerSplit[0];
                            objBillerBeneficiaryItem.UtilityAccountType = sBillerSplit[1];
                            objBillerBeneficiaryItem.ConsumerNo = sBillerSplit[2];


                            Logger.logDebug(ModuleName, sMethodName, "BeneficiaryNickName\t\t:" + objBillerBeneficiaryItem.BeneficiaryNickName, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "ConsumerNo\t\t:" + objBillerBeneficiaryItem.ConsumerNo, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "UtilityCompany\t\t:" + objBillerBeneficiaryItem.UtilityCompanyCode, Logger.LOGLEVEL.Debug);
                            Logger.logDebug(ModuleName, sMethodName, "UtilityAccountType\t\t:" + objBillerBeneficiaryItem.UtilityAccountType, Logger.LOGLEVEL.Debug);

                            lsBillerBeneficiaryDetails.Add(objBillerBeneficiaryItem);
                        }

                        // Created only when rows exist, so an empty result leaves oResponse null.
                        oResponse = lsBillerBeneficiaryDetails.ToArray();
                        lsBillerBeneficiaryDetails = null;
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
                // Closes a reader left open by a failure mid-read, such as a short BILLER_INFO,
                // before logging and rethrowing.
                if (oDataReader != null)
                    oDataReader.Close();
                Logger.logDebug(ModuleName, sMethodName, "Exception      : " + ex.Message, Logger.LOGLEVEL.Debug);
                if (ex.InnerException != null)
                    Logger.logDebug(ModuleName, sMethodName, "Inner Exception: " + ex.InnerException.Message, Logger.LOGLEVEL.Debug);
                Logger.logDebug(ModuleName, sMethodName, "**********Exiting Method**********", Logger.LOGLEVEL.Debug);
                throw ex;
            }
        }
    }
}
