using System;

namespace PrineRo.Common.Abstractions.UIElements
{
    /// <summary>
    /// Contract for a UI element that carries a Guid identity plus an optional hash; both are
    /// settable, so either can be reassigned after creation.
    /// </summary>
    public interface IUIElement
    {
        Guid Id { set; get; }
        /// <summary>
        /// Nullable, so an element may have no hash; callers must handle null rather than treat 0
        /// as absent.
        /// </summary>
        int? Hash { set; get; }
    }
}
