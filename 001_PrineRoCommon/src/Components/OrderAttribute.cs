using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// This class attribute to store Order of filter in GUI
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class OrderAttribute : Attribute
    {
        public static readonly OrderAttribute Default = new OrderAttribute();

        /// <summary>
        /// -1 is the default order. Any instance with Order -1 counts as default, since Equals
        /// compares only Order.
        /// </summary>
        public OrderAttribute() : this(-1)
        {
            // Empty.
        }

        public OrderAttribute(int order)
        {
            this.OrderValue = order;
        }

        public int Order => this.OrderValue;

        private int OrderValue { get; set; }

        public override bool IsDefaultAttribute()
        {
            return this.Equals(Default);
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            var attrib = obj as OrderAttribute;
            return attrib != null && attrib.Order == this.Order;
        }

        public override int GetHashCode()
        {
            return this.Order.GetHashCode();
        }

    }
}
