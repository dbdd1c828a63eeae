using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// Links an asset (by its metadata id) into a collection; PreviousSiblingId orders the items and is not stored with the row.
    /// </summary>
    public class CollectionNestingItem : SoftDeletableAsset
    {
        public Guid CollectionId { get; set; }

        public Guid MetadataId { get; set; }

        public Guid? PreviousSiblingId { get; set; }
    }

    public class ImageCollectionNestingItem : CollectionNestingItem
    {
    }

    public class DesktopCollectionNestingItem : CollectionNestingItem
    {
    }

    public class WebCollectionNestingItem : CollectionNestingItem
    {
    }
}
