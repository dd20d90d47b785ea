/*
 * Runs SalesService as a console host whose endpoints come from the application configuration. It
 * opens them, prints each address and keeps serving until a line is read. Leaving the using block
 * then disposes the host, which closes it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using OpenAccess.Samples.Wcf.Services;

namespace OpenAccess.Samples.Host
{
    /// <summary>
    /// Hosts SalesService with the settings of App.config until Enter is pressed.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            using (ServiceHost host = new ServiceHost(typeof(SalesService)))
            {
                host.Open();
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                    Console.WriteLine("Listening on " + endpoint.Address);
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
