/*
 * Holds one customer profile row as a serializable data contract and loads matching rows from the
 * AUBOIS database. GetCustomer builds its query from whichever of CustomerId and RelationshipNum
 * are set on the instance and binds them as positional parameters. It reads every row into a new
 * Customer and closes the reader on both the success and the failure path. The connection string
 * and its encryption flag are read from configuration on every call, so nothing is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Runtime.Serialization;
using FENVIVIA.Core;
using FENVIVIA.Core.DataBase;

namespace FENVIVIA.EAI.Entity
{
    /// <summary>
    /// A customer's profile (table CUSTOMER_PROFILE of the AUBOIS database). CustomerTypeCode is the
    /// customer's market segment.
    /// </summary>
    [DataContract]
    public class Customer
    {
        [DataMember]
        public string CustomerId { get; set; }

        [DataMember]
        public string RelationshipNum { get; set; }

        [DataMember]
        public string CustomerTypeCode { get; set; }

        [DataMember]
        public string CustomerName { get; set; }

        /// <summary>
        /// The profiles matching the CustomerId and RelationshipNum set on this object; null when none matches.
        /// </summary>
        public Customer[] GetCustomer()
        {
            string moduleName = this.GetType().Name;
            string methodName = "GetCustomer";
            Customer[] output = null;
            DbDataReader dbReader = null;

            try
            {
                Logger.logDebug(moduleName, methodName, "**********Entered Method**********", Logger.LOGLEVEL.TRACE);

                List<object> values = new List<object>();
                // -1 = -1 is always true, so each filter below can be appended with a leading AND
                // whichever keys are set.
                string select = "SELECT CUSTOMER_ID, RELATIONSHIP_NUM, CUSTOMER_TYPE_CODE, CUSTOMER_NAME FROM CUSTOMER_PROFILE WHERE -1 = -1";
                if (!string.IsNullOrEmpty(CustomerId))
                {
                    // Parameter names follow values.Count at the time of appending: with only
                    // RelationshipNum set the clause is AND RELATIONSHIP_NUM = @p0, and with both
                    // set it becomes @p1.
                    select = select + " AND CUSTOMER_ID = @p" + values.Count;
                    values.Add(CustomerId);
                }
                if (!string.IsNullOrEmpty(RelationshipNum))
                {
                    select = select + " AND RELATIONSHIP_NUM = @p" + values.Count;
                    values.Add(RelationshipNum);
                }
                // With neither key set the method throws rather than reading the whole table;
                // callers that pass an empty CIF get this exception.
                if (values.Count == 0)
                    throw new Exception("Missing Customer Id");

                // Convert.ToBoolean gives false for a missing setting; an unparsable value throws,
                // and the catch below logs and rethrows it.
                bool bAUBOISConnEncrypted = Convert.ToBoolean(ConfigurationManager.AppSettings["AUBOIS_Encrypted"]);
                string AUBOISConnString = ConfigurationManager.ConnectionStrings["AUBOIS"].ConnectionString;
                OledbSqlHelper dbHelper = new OledbSqlHelper(AUBOISConnString, bAUBOISConnEncrypted, false, false);

                Logger.logDebug(moduleName, methodName, "Executing Query : " + select, Logger.LOGLEVEL.TRACE);
                dbReader = dbHelper.ExecuteReader(select, values.ToArray());

                List<Customer> lstOutput = new List<Customer>();
                while (dbReader.Read())
                {
                    Customer objOut = new Customer();
                    // A NULL column reads as DBNull, whose ToString is an empty string, so these
                    // properties are never null.
                    objOut.CustomerId = dbReader["CUSTOMER_ID"].ToString();
                    objOut.RelationshipNum = dbReader["RELATIONSHIP_NUM"].ToString();
                    objOut.CustomerTypeCode = dbReader["CUSTOMER_TYPE_CODE"].ToString();
                    objOut.CustomerName = dbReader["CUSTOMER_NAME"].ToString();
                    lstOutput.Add(objOut);
                }
                dbReader.Close();

                if (lstOutput.Count > 0)
                    output = lstOutput.ToArray();
                else
                    Logger.logDebug(moduleName, methodName, "No record found", Logger.LOGLEVEL.TRACE);

                Logger.logDebug(moduleName, methodName, "**********Exiting Method**********", Logger.LOGLEVEL.TRACE);
                return output;
            }
            catch (Exception ex)
            {
                // The reader is also closed here, so an exception thrown while reading rows does
                // not leave it open.
                if (dbReader != null)
                    dbReader.Close();

                Logger.logDebug(moduleName, methodName, "Exception      : " + ex.Message, Logger.LOGLEVEL.TRACE);
                if (ex.InnerException != null)
                    Logger.logDebug(moduleName, methodName, "Inner Exception: " + ex.InnerException.Message, Logger.LOGLEVEL.TRACE);

                // throw; keeps the original stack trace, so callers see the same exception after
                // it has been logged.
                throw;
            }
        }
    }
}
