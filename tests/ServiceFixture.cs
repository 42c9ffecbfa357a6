using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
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

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
