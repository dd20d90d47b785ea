/*
 * Hosts SalesService in-process on its first configured endpoint and calls CreateCustomer through
 * a client channel, then reads the SQLite rows directly. One test checks that each call stores its
 * own customer. The other test wraps the operation's invoker so that a transaction begins on the
 * call's context before CreateCustomer and is rolled back after it. It then checks that the
 * operation left that transaction open and that nothing was stored.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Mono.Data.Sqlite;
using OpenAccess.Samples.Infrastructure;
using OpenAccess.Samples.Wcf.Services;
using Telerik.OpenAccess;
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
                // The name is bound as a parameter. Callers pass Guid-suffixed names, so the list
                // holds only the rows of that test's call.
                command.CommandText = "SELECT id FROM BusinessPartner WHERE name = @name";
                command.Parameters.AddWithValue("@name", name);
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        ids.Add(reader.GetInt64(0));
            }
            return ids;
        }

        /// <summary>
        /// Hosts the service with the host's settings, plus the given endpoint behaviors, and calls
        /// CreateCustomer once for each name.
        /// </summary>
        private static void CreateCustomers(IEndpointBehavior[] behaviors, params string[] names)
        {
            using (ServiceHost host = new ServiceHost(typeof(SalesService)))
            {
                // Behaviors must be added before Open, because the host applies dispatch behaviors
                // while it opens.
                ServiceEndpoint endpoint = host.Description.Endpoints[0];
                foreach (IEndpointBehavior behavior in behaviors)
                    endpoint.Behaviors.Add(behavior);
                host.Open();
                // The client reuses the service endpoint's binding and address, so it needs no
                // configuration of its own.
                ChannelFactory<ISalesService> factory = new ChannelFactory<ISalesService>(endpoint.Binding, endpoint.Address);
                ISalesService service = factory.CreateChannel();
                foreach (string name in names)
                    service.CreateCustomer(name);
                factory.Close();
            }
        }

        /// <summary>
        /// A caller's unit of work around the operation: begins a transaction on the call's
        /// context before it, and after it notes whether that transaction is still open and rolls
        /// it back.
        /// </summary>
        private class OuterTransaction : IEndpointBehavior, IOperationInvoker
        {
            /// <summary>
            /// Read by the test after the call. True means CreateCustomer neither committed nor
            /// rolled back the caller's transaction.
            /// </summary>
            public bool StillActive;
            /// <summary>
            /// The operation's own invoker, captured in ApplyDispatchBehavior and called from
            /// Invoke.
            /// </summary>
            private IOperationInvoker invoker;

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                // Invoke runs after the dispatch message inspectors have seen the request, so
                // Current is the context attached for this call. The cast requires it to be an
                // ObjectScopeContext.
                ITransaction transaction = ((ObjectScopeContext)ContextManagerFactory.Default.Current).ObjectScope.Transaction;
                transaction.Begin();
                object result = this.invoker.Invoke(instance, inputs, out outputs);
                StillActive = transaction.IsActive;
                // Rolling back rather than committing means the test then expects no stored row
                // for the name.
                transaction.Rollback();
                return result;
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
                // Only CreateCustomer is wrapped, and other operations keep their own invokers.
                DispatchOperation operation = endpointDispatcher.DispatchRuntime.Operations["CreateCustomer"];
                this.invoker = operation.Invoker;
                operation.Invoker = this;
            }

            /// <summary>
            /// Input allocation is left to the wrapped invoker. Only the synchronous path is
            /// supported, as IsSynchronous tells the dispatcher.
            /// </summary>
            public object[] AllocateInputs() { return this.invoker.AllocateInputs(); }
            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) { throw new NotSupportedException(); }
            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) { throw new NotSupportedException(); }
            public bool IsSynchronous { get { return true; } }
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }

        [Fact]
        public void CreateCustomerStoresEachCustomer()
        {
            string first = "Customer " + Guid.NewGuid(), second = "Customer " + Guid.NewGuid();
            CreateCustomers(new IEndpointBehavior[0], first, second);
            List<long> firstIds = StoredIds(first), secondIds = StoredIds(second);
            Assert.Single(firstIds);
            Assert.Single(secondIds);
            // Distinct ids show that the two calls made two rows rather than one.
            Assert.NotEqual(firstIds[0], secondIds[0]);
        }

        [Fact]
        public void CreateCustomerLeavesACallersTransactionToTheCaller()
        {
            string name = "Customer " + Guid.NewGuid();
            OuterTransaction outer = new OuterTransaction();
            CreateCustomers(new IEndpointBehavior[] { outer }, name);
            // The operation must leave the caller's transaction active, and because
            // OuterTransaction rolled it back, no row may remain.
            Assert.True(outer.StillActive);
            Assert.Empty(StoredIds(name));
        }
    }
}
