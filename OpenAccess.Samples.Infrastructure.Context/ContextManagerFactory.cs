namespace OpenAccess.Samples.Infrastructure.Context
{
    public sealed class ContextManagerFactory
    {
        private static IContextManager contextManager;

        private ContextManagerFactory() { }

        public static IContextManager Default
        {
            get
            {
                // Concurrent first calls may each build a manager, but only the first one stored
                // is kept and handed out.
                if (contextManager == null)
                {
                    System.Threading.Interlocked.CompareExchange(ref contextManager, new WcfContextManager(), null);
                }
                return contextManager;
            }
        }
    }
}
