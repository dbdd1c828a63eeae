using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// An item ordered among its siblings by a link to the sibling before it.
    /// </summary>
    public interface ISortOrderItem : IBaseAsset
    {
        Guid? PreviousSiblingId { get; set; }
    }
}
