// Stand-in helper: the stand-ins' database (PostgreSQL aubois, stubs/db/), values bound as @p0, @p1, ...
using System;
using System.Collections.Generic;
using System.Configuration;
using Npgsql;

namespace ChannelProxy.StandIns
{
    public static class Db
    {
        private static NpgsqlCommand command(NpgsqlConnection connection, string sql, object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private static NpgsqlConnection open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["AUBOIS"].ConnectionString);
            connection.Open();
            return connection;
        }

        // Every row, each a column name (lower case) to its value as text ("" for NULL).
        public static List<Dictionary<string, string>> Rows(string sql, params object[] values)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            using (NpgsqlConnection connection = open())
            using (NpgsqlDataReader reader = command(connection, sql, values).ExecuteReader())
            {
                while (reader.Read())
                {
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i).ToLowerInvariant()] = reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture);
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

        // The number of rows changed.
        public static int Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = open())
            {
                return command(connection, sql, values).ExecuteNonQuery();
            }
        }
    }
}
