namespace OpenAccess.Samples.Business.Services
{
    using System;
    using Telerik.OpenAccess;
    using OpenAccess.Samples.Model;
    using OpenAccess.Samples.Data.Repository;

    public class SalesBusinessService : BaseBusinessService, ISalesBusinessService
    {
        private ICustomerRepository customerRepository = new CustomerRepository();

        public void CreateCustomer(String name)
        {
            // True when no transaction is running yet: this method then begins its own, and ends
            // only that one; a transaction that a caller began is left to the caller.
            var transactionWasClosed = !this.Context.ObjectScope.Transaction.IsActive;

            if (transactionWasClosed)
            {
                this.Context.ObjectScope.Transaction.Begin();
            }
            try
            {
                this.customerRepository.CreateCustomer(name);
                // The repository call may have ended the transaction itself, so commit only if it
                // is still open.
                if (transactionWasClosed && this.Context.ObjectScope.Transaction.IsActive)
                {
                    this.Context.ObjectScope.Transaction.Commit();
                }
            }
            catch(Exception ex)
            {
                // Rollback runs only on this method's own, still-active transaction; otherwise the
                // error is simply passed on.
                if (transactionWasClosed && this.Context.ObjectScope.Transaction.IsActive)
                {
                    this.Context.ObjectScope.Transaction.Rollback();
                }
                throw ex;
            }
        }
    }
}
