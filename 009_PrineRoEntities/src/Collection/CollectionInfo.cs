using System.Collections.Generic;

namespace PrineRo.Entities.Collection
{
    public class CollectionInfo : Asset
    {
    }

    /// <summary>
    /// A collection asset; Items are its nesting rows, saved apart from the row.
    /// </summary>
    public class CollectionInfo<TItem> : CollectionInfo where TItem : CollectionNestingItem
    {
        public List<TItem> Items { get; set; }
    }

    public class ImageCollectionInfo : CollectionInfo<ImageCollectionNestingItem>
    {
    }

    public class DesktopCollectionInfo : CollectionInfo<DesktopCollectionNestingItem>
    {
    }

    public class WebCollectionInfo : CollectionInfo<WebCollectionNestingItem>
    {
    }
}
