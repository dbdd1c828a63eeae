using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using System;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    class ElementCollectionUnitOfWork
    {
        public static void Insert<TAsset, TCollectionItem>(TAsset info, TCollectionItem item, IDBSession session) where TAsset : Asset, new() where TCollectionItem : CollectionNestingItem, new()
        {
            //Insert Asset in HierarchyItemMetadata
            var hierarchyManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(session);
            // All three managers are resolved from the same session, so the three inserts share
            // that session.
            var collectionItemManager = DBContainer.GetManager<ICollectionNestingItemManager<TCollectionItem>>(session);
            var assetManager = DBContainer.GetManager<IBaseEntityManager<TAsset>>(session);
            // The metadata copies the asset's id, so both records share one id.
            var hierarchyItem = new HierarchyItemMetadata
            {
                Id = info.Id,
                Type = info.Type,
                Title = info.Title,
                Description = info.Description
            };
            hierarchyManager.Insert(hierarchyItem);
            //insert the CollectionNestingItem
            item.MetadataId = hierarchyItem.Id;
            collectionItemManager.Insert(item);
            // The asset is saved last, after its metadata and nesting item exist.
            assetManager.Insert(info);
        }
    }
}
