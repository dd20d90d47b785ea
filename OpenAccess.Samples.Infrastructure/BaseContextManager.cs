/*
 * Keeps one managed context per key, where the key comes from a subclass. In the WCF subclass,
 * that key is the message ID of the incoming message for the current operation. Attach creates and
 * stores a context, Current looks it up, and Detach removes and disposes it. Each operation should
 * therefore call Attach before reading Current, and Detach when it ends.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;


namespace OpenAccess.Samples.Infrastructure
{
    public abstract class BaseContextManager : IContextManager
    {
        /// <summary>
        /// Shared across threads, so every read and write of it goes through syncLock.
        /// </summary>
        private Dictionary<String, IManagedContext> managedContexts = new Dictionary<string, IManagedContext>();
        private object syncLock = new object();

        protected abstract String GetContextKey();
        protected abstract IManagedContext CreateManagedContext();

        private void AddManagedContext(IManagedContext context)
        {
            lock (syncLock)
            {
                // Dictionary.Add throws if a context is already stored under this key, so calling
                // Attach twice without a Detach in between fails.
                managedContexts.Add(GetContextKey(), context);
            }
        }

        private void RemoveManagedContext()
        {
            lock (syncLock)
            {
                managedContexts.Remove(GetContextKey());
            }
        }

        private IManagedContext GetCurrentManagedContext()
        {
            lock (syncLock)
            {
                IManagedContext managedContext = null;
                managedContexts.TryGetValue(GetContextKey(), out managedContext);
                return managedContext;
            }
        }

        public virtual void Attach()
        {
            this.AddManagedContext(this.CreateManagedContext());
        }

        public virtual void Detach()
        {
            IManagedContext managedContext = this.Current;
            // When nothing is attached for the current key, Detach does nothing.
            if (managedContext != null)
            {
                this.RemoveManagedContext();
                managedContext.Dispose();
            }
        }

        public IManagedContext Current
        {
            get { return this.GetCurrentManagedContext(); }
        }
    }

    public class WcfContextManager : BaseContextManager
    {
        protected override string GetContextKey()
        {
            // This needs an active WCF operation, because OperationContext.Current is null outside
            // one.
            return OperationContext.Current.IncomingMessageHeaders.MessageId.ToString();
        }

        protected override IManagedContext CreateManagedContext()
        {
            return new ObjectScopeContext();
        }
    }
}
