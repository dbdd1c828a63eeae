using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using PrineRo.Common.Components;

namespace PrineRo.Common.Constants
{
    // Do not change order!
    public enum DeviceType
    {
        /// <summary>
        /// Values 0 to 3 are positional and stored, so the order must not change, as the comment
        /// above says. GroupDescription gives the plural group label.
        /// </summary>
        [GroupDescription("Phones")]
        Phone,
        [GroupDescription("Tablets")]
        Tablet,
        [GroupDescription("Laptops")]
        Laptop,
        [GroupDescription("Desktop")]
        Desktop,
    }
}
