using System;

namespace PrineRo.Entities.UIElements
{
    /// <summary>
    /// A row that belongs to a UI element through ElementId.
    /// </summary>
    public interface IElementItemEntity
    {
        Guid ElementId { get; set; }
    }
}
