/*
 * Endpoint behavior that, when its Enabled flag is set, registers a
 * ContextBehaviorMessageInspector with the service-side dispatch runtime of the endpoint. WCF
 * calls ApplyDispatchBehavior while the service host builds its dispatchers, so Enabled must be
 * set before then. The client, binding-parameter and validation hooks do nothing.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace OpenAccess.Samples.Wcf.Extensions
{
    public class ContextBehavior : IEndpointBehavior
    {
        /// <summary>
        /// Defaults to false, so a behavior whose Enabled is never set adds no inspector.
        /// </summary>
        private bool enabled = false;
 
        public bool Enabled
        {
            set
            {
                this.enabled = value;
            }
            get
            {
                return enabled;
            }
        }
 
        #region IEndpointBehavior Members
 
        public void AddBindingParameters(ServiceEndpoint endpoint,
                                         System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
            return;
        }
 
        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            return;
        }
 
        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
            if (this.Enabled)
            {
                // Each endpoint dispatcher gets its own new inspector instance; nothing is added
                // on the client side.
                ContextBehaviorMessageInspector inspector = new ContextBehaviorMessageInspector();
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(inspector);
            }
        }
 
        public void Validate(ServiceEndpoint endpoint)
        {
            return;
        }
 
        #endregion
    }
}    
