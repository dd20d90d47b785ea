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
            // Holds IsActive here: true means a transaction is already running, so Begin is
            // skipped.
            var transactionWasClosed = this.Context.ObjectScope.Transaction.IsActive;

            if (!transactionWasClosed)
            {
                this.Context.ObjectScope.Transaction.Begin();
            }
            try
            {
                this.customerRepository.CreateCustomer(name);
                // The repository call may have ended the transaction itself, so commit only if it
                // is still open.
                transactionWasClosed = !this.Context.ObjectScope.Transaction.IsActive;
                if (!transactionWasClosed)
                {
                    this.Context.ObjectScope.Transaction.Commit();
                }
            }
            catch(Exception ex)
            {
                // Rollback runs only on a still-active transaction; otherwise the error is simply
                // passed on.
                transactionWasClosed = !this.Context.ObjectScope.Transaction.IsActive;
                if (!transactionWasClosed)
                {
                    this.Context.ObjectScope.Transaction.Rollback();
                }
                throw ex;
            }
        }
    }
}
