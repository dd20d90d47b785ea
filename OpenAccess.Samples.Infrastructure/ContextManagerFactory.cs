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
                // Concurrent first calls may each create a manager, but only the first one stored
                // is kept and handed out.
                if (contextManager == null)
                    System.Threading.Interlocked.CompareExchange(ref contextManager, new WcfContextManager(), null);
                return contextManager;
            }
        }
    }
}
