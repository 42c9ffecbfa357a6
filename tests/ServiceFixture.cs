using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using FENVIVIA.Core.DataBase;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using FENVIVIA.EAI.WELBELOR.Entity;
using Xunit;

namespace ChannelProxy.Tests
{
    // Starts the stand-ins (stubs/) and hosts ChannelProxyService as scripts/start.sh and host/ do, with the same
    // configuration (Web.config is this assembly's App.config), and gives the tests a WCF client of
    // IChannelProxyService, as a channel has.
    public class ServiceFixture : IDisposable
    {
        private readonly Process standIns;
        private readonly ServiceHost host;
        private readonly ChannelFactory<IChannelProxyService> factory;

        public ServiceFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "ChannelProxy.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string standInsDir = Path.Combine(root, "stubs", "bin", "Debug", "net48");
            standIns = Process.Start(new ProcessStartInfo("mono", "ChannelProxyStandIns.exe")
            {
                WorkingDirectory = standInsDir,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line;
            while ((line = standIns.StandardOutput.ReadLine()) != "Stand-ins ready")
                if (line == null)
                    throw new InvalidOperationException("The stand-ins did not start");

            host = new ServiceHost(typeof(ChannelProxyService));
            host.Open();
            factory = new ChannelFactory<IChannelProxyService>(new BasicHttpBinding(), host.Description.Endpoints[0].Address);
            Client = factory.CreateChannel();
        }

        public IChannelProxyService Client { get; private set; }

        public static ChannelHeader NewHeader(string channelID = "1")
        {
            return new ChannelHeader
            {
                ChannelID = channelID,
                ReferenceID = Guid.NewGuid().ToString("N").Substring(0, 16),
                TimeStamp = DateTime.Now.ToString("yyyyMMddHHmmss"),
                SessionId = Guid.NewGuid().ToString("N").Substring(0, 16),
                UserId = "TESTER",
                IP = "127.0.0.1"
            };
        }

        public void Dispose()
        {
            ((IClientChannel)Client).Abort();
            factory.Abort();
            host.Close();
            standIns.Kill();
        }
    }

    // The tests' access to the databases (NCRODS, AUBOIS), to arrange data and to check what a job left.
    public static class TestDb
    {
        public static OledbSqlHelper Database(string name)
        {
            return new OledbSqlHelper(ConfigurationManager.ConnectionStrings[name].ConnectionString, false, false, false);
        }

        public static void Execute(string database, string sql, params object[] values)
        {
            Database(database).ExecuteNonQuery(sql, values);
        }

        // The first row, each column (lower case) to its text (null for NULL); null when there is no row.
        public static Dictionary<string, string> Row(string database, string sql, params object[] values)
        {
            using (DbDataReader reader = Database(database).ExecuteReader(sql, values))
            {
                if (!reader.Read())
                    return null;
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int i = 0; i < reader.FieldCount; i++)
                    row[reader.GetName(i).ToLowerInvariant()] = reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                return row;
            }
        }

        // The first column of the first row as text; "" when there is no row.
        public static string Value(string database, string sql, params object[] values)
        {
            Dictionary<string, string> row = Row(database, sql, values);
            return row == null ? "" : (new List<string>(row.Values)[0] ?? "");
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
