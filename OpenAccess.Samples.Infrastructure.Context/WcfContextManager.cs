/*
 * Keys each managed context by the message ID of the current WCF operation, so each request gets
 * its own fresh object scope.
 */
using System.ServiceModel;

namespace OpenAccess.Samples.Infrastructure.Context
{
    public class WcfContextManager : BaseContextManager
    {
        protected override string GetContextKey()
        {
            return OperationContext.Current.IncomingMessageHeaders.MessageId.ToString();
        }

        protected override IManagedContext CreateManagedContext()
        {
            return new ObjectScopeContext();
        }
    }
}
