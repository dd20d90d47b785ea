/*
 * Declares a WCF service contract with one operation that creates a customer from a name, plus a
 * class that implements it.
 */
using System;
using System.ServiceModel;


namespace OpenAccess.Samples.Wcf.Services
{
    public class SalesService : ISalesService
    {
        public void CreateCustomer(string name)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
    [ServiceContract(Name = "SalesService", Namespace = "http://sales.example/services/1/0")]
    public interface ISalesService
    {
        /// <summary>
        /// Without OperationContract, WCF would not expose this method to clients, even though it
        /// is declared on the contract interface.
        /// </summary>
        [OperationContract]
        void CreateCustomer(string name);
    }
}
