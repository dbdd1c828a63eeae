using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// Value is set only by the constructor.
    /// </summary>
    public class SpecifierAttribute : Attribute
    {
        public SpecifierAttribute(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }
    }
}
