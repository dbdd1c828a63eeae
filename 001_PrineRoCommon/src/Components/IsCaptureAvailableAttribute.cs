using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// Inherits equality, so it equals a plain IsAvailableAttribute with the same flag. A false
    /// instance counts as default.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class IsCaptureAvailableAttribute : IsAvailableAttribute
    {
        public IsCaptureAvailableAttribute() : this(false)
        {
            // Empty
        }

        public IsCaptureAvailableAttribute(bool isAvailable) : base(isAvailable)
        {
            // Empty
        }
    }
}
