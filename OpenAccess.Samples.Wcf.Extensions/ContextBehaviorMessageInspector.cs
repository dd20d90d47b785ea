using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using OpenAccess.Samples.Infrastructure;

namespace OpenAccess.Samples.Wcf.Extensions
{
    /// <summary>
    /// Attaches a context when a request arrives and detaches it before the reply is sent.
    /// </summary>
    public class ContextBehaviorMessageInspector : IDispatchMessageInspector
    {
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            ContextManagerFactory.Default.Attach();
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            ContextManagerFactory.Default.Detach();
        }
    }
}
