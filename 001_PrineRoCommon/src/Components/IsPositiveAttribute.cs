using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// Defaults to false. Equality and hash use only the flag, so any instance with false counts as
    /// default.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class IsPositiveAttribute : Attribute
    {
        public static readonly IsPositiveAttribute Default = new IsPositiveAttribute();

        public IsPositiveAttribute() : this(false)
        {
            // Empty
        }

        public IsPositiveAttribute(bool isPositive)
        {
            this.IsPositiveValue = isPositive;
        }

        public bool IsPositive => this.IsPositiveValue;

        private bool IsPositiveValue { get; set; }

        public override bool IsDefaultAttribute()
        {
            return this.Equals(Default);
        }

        /// <summary>
        /// Matches any IsPositiveAttribute with the same flag, including subclasses.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            IsPositiveAttribute value = obj as IsPositiveAttribute;
            return value != null && value.IsPositive == this.IsPositive;
        }

        public override int GetHashCode()
        {
            return this.IsPositive.GetHashCode();
        }
    }
}
