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
                // The check and assignment are not locked, so concurrent first calls may each
                // build a manager and one of them is kept.
                if (contextManager == null)
                {
                    contextManager = new WcfContextManager();
                }
                return contextManager;
            }
        }
    }
}
