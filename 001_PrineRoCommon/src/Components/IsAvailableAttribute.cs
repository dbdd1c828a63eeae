using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// This class attribute indicates available capturing method
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class IsAvailableAttribute : Attribute
    {
        /// <summary>
        /// Default is false. IsDefaultAttribute holds for any instance whose flag is false,
        /// subclasses included.
        /// </summary>
        public static readonly IsAvailableAttribute Default = new IsAvailableAttribute();

        public IsAvailableAttribute() : this(false)
        {
            // Empty
        }

        public IsAvailableAttribute(bool isAvailable)
        {
            this.IsAvailableValue = isAvailable;
        }

        public bool IsAvailable => this.IsAvailableValue;

        private bool IsAvailableValue { get; set; }

        public override bool IsDefaultAttribute()
        {
            return this.Equals(Default);
        }

        /// <summary>
        /// Matches any IsAvailableAttribute subtype with the same flag. GetHashCode uses the same
        /// flag.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            IsAvailableAttribute value = obj as IsAvailableAttribute;
            return value != null && value.IsAvailable == this.IsAvailable;
        }

        public override int GetHashCode()
        {
            return this.IsAvailable.GetHashCode();
        }      
    }
}
