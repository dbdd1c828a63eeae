using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// This class attribute stores process name for which element is available
    /// </summary>
    public class ProcessNameAttribute : Attribute
    {
        /// <summary>
        /// Stored unchanged and returned by Name. Subclasses may override Name or set NameValue.
        /// </summary>
        public ProcessNameAttribute(string processName)
        {
            this.NameValue = processName;
        }

        public virtual string Name
        {
            get { return this.NameValue; }
        }

        protected string NameValue { get; set; }
    }
}
