/*
 * Checks that the context behavior's configuration element adds a message inspector only when its
 * enabled attribute is true; an absent attribute counts as false. Each case parses a one-element
 * XML snippet through the element's own deserialization and builds the behavior. It then applies
 * the behavior to a bare endpoint dispatcher and counts the inspectors added.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.Xml;
using OpenAccess.Samples.Wcf.Extensions;
using Xunit;

namespace OpenAccess.Samples.Tests
{
    public class ContextBehaviorTests
    {
        /// <summary>
        /// Reads the element from configuration XML and makes its behavior, as WCF does.
        /// </summary>
        private class Element : ContextBehaviorExtensionElement
        {
            public ContextBehavior Read(string xml)
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    // DeserializeElement expects the reader to be on the element itself, so
                    // MoveToContent first moves past anything before the start tag.
                    reader.MoveToContent();
                    this.DeserializeElement(reader, false);
                }
                return (ContextBehavior)this.CreateBehavior();
            }
        }

        [Theory]
        [InlineData("<context enabled=\"true\" />", 1)]
        [InlineData("<context enabled=\"false\" />", 0)]
        [InlineData("<context />", 0)]
        public void EnabledAttributeDecidesWhetherTheInspectorIsAdded(string xml, int inspectors)
        {
            EndpointDispatcher dispatcher = new EndpointDispatcher(new EndpointAddress("http://localhost/SalesService"), "SalesService", "http://sales.example/services/1/0");
            new Element().Read(xml).ApplyDispatchBehavior(null, dispatcher);
            Assert.Equal(inspectors, dispatcher.DispatchRuntime.MessageInspectors.Count);
        }
    }
}
