/*
 * Lets derived services fetch the current object-scope context from the default context manager on
 * each access.
 */
namespace OpenAccess.Samples.Business.Services
{
    using Telerik.OpenAccess;
    using OpenAccess.Samples.Model;
    using OpenAccess.Samples.Data.Repository;
    using OpenAccess.Samples.Infrastructure;

    public class BaseBusinessService
    {
        protected ObjectScopeContext Context
        {
            get
            {
                // Gives null if the current context isn't an ObjectScopeContext.
                return ContextManagerFactory.Default.Current as ObjectScopeContext;
            }
        }
    }
}
