/*
 * Lets the context behavior be switched on from WCF configuration. The "enabled" attribute of the
 * behavior extension element is read into the element's property bag, and CreateBehavior copies
 * that value into a new ContextBehavior. The Properties override declares "enabled" as a bool that
 * defaults to false, so an element without the attribute yields a disabled behavior. CopyFrom
 * carries the flag over when configuration copies one element into another.
 */
using System;
using System.ServiceModel.Configuration;
using System.Configuration;
 
namespace OpenAccess.Samples.Wcf.Extensions
{
    public class ContextBehaviorExtensionElement : BehaviorExtensionElement
    {
        [ConfigurationProperty("enabled", DefaultValue = false)]
        public bool Enabled
        {
            set
            {
                this["enabled"] = value;
            }
            get
            {
                return (bool)this["enabled"];
            }
        }
 
        protected override object CreateBehavior()
        {
            ContextBehavior behavior =
                new ContextBehavior();
            behavior.Enabled = (bool)this["enabled"];
            return behavior;
        }
 
        public override Type BehaviorType
        {
            get
            {
                return typeof(ContextBehavior);
            }
        }
 
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();
                properties.Add(
                    new ConfigurationProperty("enabled",
                    typeof(bool), false));
                return properties;
            }
        }
 
        // Override the CopyFrom method.
        public override void CopyFrom(ServiceModelExtensionElement from)
        {
            base.CopyFrom(from);
            // The cast throws InvalidCastException if from is a different element type.
            ContextBehaviorExtensionElement source =
                (ContextBehaviorExtensionElement)from;
            // Copy the attribute property.
            this.Enabled = source.Enabled;
        }
    }
}
