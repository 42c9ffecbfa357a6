using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace FENVIVIA.Core.DataBase
{
    // The framework's database helper, over PostgreSQL (Npgsql). SQL text runs as given; values passed after it
    // bind to the parameters @p0, @p1, ... in order. The connection string is used as it is: no decryption is written.
    public class OledbSqlHelper
    {
        private readonly string connectionString;

        public OledbSqlHelper(string connectionString, bool connStringEncrypted, bool keepConnectionOpen, bool useTransaction)
        {
            this.connectionString = connectionString;
        }

        private NpgsqlCommand prepareCommand(string sql, object[] values)
        {
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            connection.Open();
            return command;
        }

        // The reader owns its connection: closing the reader closes the connection.
        public DbDataReader ExecuteReader(string sql, params object[] values)
        {
            NpgsqlCommand command = prepareCommand(sql, values);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Close();
                throw;
            }
        }

        // True when the statement changed at least one row.
        public bool ExecuteNonQuery(string sql, params object[] values)
        {
            using (NpgsqlCommand command = prepareCommand(sql, values))
            using (command.Connection)
            {
                return command.ExecuteNonQuery() > 0;
            }
        }

        // The first row's column as a string; "" when there is no row.
        public string getSingleValue(string sql, string columnName, params object[] values)
        {
            using (DbDataReader reader = ExecuteReader(sql, values))
            {
                return reader.Read() ? reader[columnName].ToString() : "";
            }
        }
    }
}
