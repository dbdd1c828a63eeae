using System;

namespace PrineRo.Common.Components
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RepresentationAttribute : Attribute
    {
        public static readonly RepresentationAttribute Default = new RepresentationAttribute();

        /// <summary>
        /// An empty string is the default, so any instance built with "" counts as default.
        /// </summary>
        public RepresentationAttribute() : this(string.Empty)
        {
            // Empty
        }

        public RepresentationAttribute(string representation)
        {
            this.RepresentationValue = representation;
        }

        public string Representation => this.RepresentationValue;

        private string RepresentationValue { get; set; }

        public override bool IsDefaultAttribute()
        {
            return Equals(Default);
        }

        public override bool Equals(object obj)
        {
            // Compares only the text, with ordinal, case-sensitive string equality.
            return obj == this || (obj as RepresentationAttribute)?.Representation == this.Representation;
        }

        public override int GetHashCode()
        {
            return this.Representation.GetHashCode();
        }
    }
}
