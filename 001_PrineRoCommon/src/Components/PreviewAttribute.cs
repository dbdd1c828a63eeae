using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// This class attribute stores info for preview
    /// </summary>
    public class PreviewAttribute : Attribute
    {
        /// <summary>
        /// Stored unchanged. Subclasses may override Preview or set PreviewValue.
        /// </summary>
        public PreviewAttribute(string preview)
        {
            this.PreviewValue = preview;
        }

        public virtual string Preview
        {
            get { return this.PreviewValue; }
        }

        protected string PreviewValue { get; set; }
    }
}
