/*
 * Runs the channel proxy service in a console process and prints its endpoint addresses.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using FENVIVIA.EAI.WELBELOR.ChannelProxy;

namespace ChannelProxyHost
{
    // Opens ChannelProxyService on the address of its configuration and runs until stopped.
    public static class Program
    {
        public static void Main()
        {
            using (ServiceHost host = new ServiceHost(typeof(ChannelProxyService)))
            {
                host.Open();
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                    Console.WriteLine("ChannelProxyService listening on " + endpoint.Address.Uri);
                // Sleep with Timeout.Infinite never returns, so the using block never disposes the
                // host. The service keeps listening until the process itself is ended.
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
