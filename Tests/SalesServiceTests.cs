using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using Mono.Data.Sqlite;
using OpenAccess.Samples.Wcf.Services;
using Xunit;

namespace OpenAccess.Samples.Tests
{
    public class SalesServiceTests
    {
        /// <summary>
        /// The ids of the stored customers of that name, read back from the SQLite file.
        /// </summary>
        internal static List<long> StoredIds(string name)
        {
            List<long> ids = new List<long>();
            using (SqliteConnection connection = new SqliteConnection(
                ConfigurationManager.ConnectionStrings["WCFOADatabaseConnection"].ConnectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = "SELECT id FROM BusinessPartner WHERE name = @name";
                command.Parameters.AddWithValue("@name", name);
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        ids.Add(reader.GetInt64(0));
            }
            return ids;
        }

        [Fact]
        public void CreateCustomerStoresEachCustomer()
        {
            string first = "Customer " + Guid.NewGuid(), second = "Customer " + Guid.NewGuid();
            using (ServiceHost host = new ServiceHost(typeof(SalesService)))
            {
                host.Open();
                ServiceEndpoint endpoint = host.Description.Endpoints[0];
                ChannelFactory<ISalesService> factory = new ChannelFactory<ISalesService>(endpoint.Binding, endpoint.Address);
                ISalesService service = factory.CreateChannel();
                service.CreateCustomer(first);
                service.CreateCustomer(second);
                factory.Close();
            }
            List<long> firstIds = StoredIds(first), secondIds = StoredIds(second);
            Assert.Single(firstIds);
            Assert.Single(secondIds);
            Assert.NotEqual(firstIds[0], secondIds[0]);
        }
    }
}
