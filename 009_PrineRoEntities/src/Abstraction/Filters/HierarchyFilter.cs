using System;

namespace PrineRo.Entities.Abstraction.Filters
{
    /// <summary>
    /// Links an asset (AssetId) to a hierarchy item it refers to (HierarchyId).
    /// </summary>
    public class HierarchyFilter : BaseAsset
    {
        public Guid AssetId { get; set; }

        public Guid HierarchyId { get; set; }
    }
}
