using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// This attribute specifies browser name capability to launch adp
    /// </summary>
    public class BrowserNameCapabilityAttribute : Attribute
    {
        /// <summary>
        /// Stored unchanged and returned by Name. Subclasses may override Name or set NameValue.
        /// </summary>
        public BrowserNameCapabilityAttribute(string browserName)
        {
            this.NameValue = browserName;
        }

        public virtual string Name
        {
            get { return this.NameValue; }
        }

        protected string NameValue { get; set; }
    }
}
