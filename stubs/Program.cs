// Stand-in program: hosts every stand-in of the channel proxy's back ends on 127.0.0.1 until stopped.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;

namespace ChannelProxy.StandIns
{
    public static class Program
    {
        public static void Main()
        {
            // Every <service> of the configuration is a stand-in class of this program.
            ServicesSection services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
            List<ServiceHost> hosts = new List<ServiceHost>();
            foreach (ServiceElement service in services.Services)
            {
                ServiceHost host = new ServiceHost(Type.GetType(service.Name, true));
                host.Open();
                hosts.Add(host);
                Console.WriteLine(service.Name + " listening on " + host.Description.Endpoints[0].Address.Uri);
            }
            OisFnsStandIn.Start(ConfigurationManager.AppSettings["OIS_FNS_PREFIX"]);
            Console.WriteLine("Stand-ins ready");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
