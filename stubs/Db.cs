// Stand-in helper: the stand-ins' database (PostgreSQL aubois, stubs/db/) through the project's OledbSqlHelper,
// values bound as @p0, @p1, ...
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using FENVIVIA.Core.DataBase;

namespace ChannelProxy.StandIns
{
    public static class Db
    {
        private static OledbSqlHelper aubois()
        {
            return new OledbSqlHelper(ConfigurationManager.ConnectionStrings["AUBOIS"].ConnectionString, false, false, false);
        }

        // Every row, each a column name (lower case) to its value as text ("" for NULL).
        public static List<Dictionary<string, string>> Rows(string sql, params object[] values)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            using (DbDataReader reader = aubois().ExecuteReader(sql, values))
            {
                while (reader.Read())
                {
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i).ToLowerInvariant()] = reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                    rows.Add(row);
                }
            }
            return rows;
        }

        // The first row, or null.
        public static Dictionary<string, string> Row(string sql, params object[] values)
        {
            List<Dictionary<string, string>> rows = Rows(sql, values);
            return rows.Count == 0 ? null : rows[0];
        }

        // True when the statement changed at least one row.
        public static bool Execute(string sql, params object[] values)
        {
            return aubois().ExecuteNonQuery(sql, values);
        }
    }
}
