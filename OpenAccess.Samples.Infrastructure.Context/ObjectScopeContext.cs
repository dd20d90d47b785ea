/*
 * Wraps one OpenAccess object scope, which is opened fresh from the shared database on
 * construction, as a disposable managed context.
 */
using Telerik.OpenAccess;

namespace OpenAccess.Samples.Infrastructure.Context
{
    public class ObjectScopeContext : IManagedContext
    {
        private IObjectScope scope;

        public IObjectScope ObjectScope
        {
            get
            {
                return scope;
            }
            set
            {
                scope = value;
            }
        }
        
        public ObjectScopeContext()
        {
            scope = ObjectScopeProvider.GetNewObjectScope();    
        }

        public void Dispose()
        {
            // A second Dispose does nothing, because the scope is cleared after it is disposed.
            if (scope != null)
            {
                scope.Dispose();
                scope = null;
            }
        }
    }
}
