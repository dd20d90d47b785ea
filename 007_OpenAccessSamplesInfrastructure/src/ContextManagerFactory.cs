namespace OpenAccess.Samples.Infrastructure
{
    /// <summary>
    /// Hands out one shared context manager; the private constructor prevents instances.
    /// </summary>
    public sealed class ContextManagerFactory
    {
        static IContextManager contextManager;

        ContextManagerFactory()
        { 
        }

        public static IContextManager Default
        {
            get
            {
                // The check and assignment are not locked, so concurrent first calls may each
                // create a manager.
                if (contextManager == null)
                    contextManager = new WcfContextManager();
                return contextManager;
            }
        }
    }
}
