/*
 * Declares the sales service contract, which creates a customer from a name.
 */
namespace OpenAccess.Samples.Business.Services
{
    using System;

    public interface ISalesBusinessService
    {
        void CreateCustomer(String name);
    }
}
