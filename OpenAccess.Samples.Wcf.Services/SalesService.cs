/*
 * Implements that contract by handing each customer creation to a business service instance
 * created anew on every call.
 */
using OpenAccess.Samples.Business.Services;

namespace OpenAccess.Samples.Wcf.Services {
    public class SalesService : ISalesService {
        public void CreateCustomer(string name) {
            ISalesBusinessService service = new SalesBusinessService();
            service.CreateCustomer(name);
        }
    }
}
