using System.Collections.Generic;

namespace OpenAccess.Samples.Infrastructure.Context
{
    /// <summary>
    /// Keeps one managed context per key, so each incoming call gets its own session; subclasses
    /// decide what the key is and what context to build.
    /// </summary>
    public abstract class BaseContextManager : IContextManager
    {
        private Dictionary<string, IManagedContext> managedContexts = new Dictionary<string, IManagedContext>();
        private object syncLock = new object();

        protected abstract string GetContextKey();
        protected abstract IManagedContext CreateManagedContext();

        private void AddManagedContext(IManagedContext context)
        {
            lock (syncLock)
            {
                // Dictionary.Add throws if the key is already present, so attaching twice for the
                // same call fails rather than replacing the session.
                managedContexts.Add(GetContextKey(), context);
            }
        }

        private void RemoveManagedContext()
        {
            lock (syncLock)
            {
                // Removing a key that is absent is a no-op, so a Detach without a matching Attach
                // does not throw; a context that was attached is disposed with its scope.
                string key = GetContextKey();
                IManagedContext context;
                if (managedContexts.TryGetValue(key, out context))
                    context.Dispose();
                managedContexts.Remove(key);
            }
        }

        #region "Implementation of IContextManager"
        public void Attach()
        {
            this.AddManagedContext(this.CreateManagedContext());
        }

        public void Detach()
        {
            this.RemoveManagedContext();
        }
        #endregion
    }
}
