/*
 * Wraps one object scope, opened from ObjectScopeProvider when the context is constructed and
 * disposed when the context is disposed.
 */
using System;

using OpenAccess.Samples.Model;

using Telerik.OpenAccess;

namespace OpenAccess.Samples.Infrastructure
{
    public class ObjectScopeContext : IManagedContext, IDisposable
    {
        private Telerik.OpenAccess.IObjectScope scope;

        public Telerik.OpenAccess.IObjectScope ObjectScope
        {
            get { return this.scope; }
            set { this.scope = value; }
        }

        public ObjectScopeContext()
        {
            // Sets up the provider's database before a scope is requested from it.
            ObjectScopeProvider.AdjustForDynamicLoad();
            this.scope = ObjectScopeProvider.GetNewObjectScope();
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (this.scope != null)
            {
                this.scope.Dispose();
                // Clearing the field makes a second Dispose call do nothing.
                this.scope = null;
            }
        }
        #endregion
    }
}
