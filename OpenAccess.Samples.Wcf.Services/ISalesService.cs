/*
 * Declares the WCF contract, under a fixed service name and namespace, whose single operation
 * creates a customer from a name.
 */
using System.ServiceModel;

namespace OpenAccess.Samples.Wcf.Services {
    [ServiceContract(
           Name = "SalesService",
           Namespace = "http://sales.example/services/1/0")]
    public interface ISalesService {
        /// <summary>
        /// Create an customer
        /// </summary>
        [OperationContract]
        void CreateCustomer(string name);
    }
}
