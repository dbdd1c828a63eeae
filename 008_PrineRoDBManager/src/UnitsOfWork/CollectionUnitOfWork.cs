using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Common.Extensions;
using Calvanix.Common.Helpers;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Data-access routines for collections and their tree entries, metadata, sort order and
    /// nesting items. Every manager is resolved from the caller's DBSession, so all writes in one
    /// call share that session.
    /// </summary>
    public static class CollectionUnitOfWork
    {
        /// <summary>
        /// Creates a new collection with a freshly generated id; see the context-first overload for
        /// the steps.
        /// </summary>
        public static void Insert<TCollectinon>(FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context)
            where TCollectinon : CollectionInfo, new()
        {
            Insert<TCollectinon>(context, Guid.NewGuid(), hierarchyItem);
        }

        public static void Insert<TCollectinon>(Guid collectinonId, FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context)
            where TCollectinon : CollectionInfo, new()
        {
            Insert<TCollectinon>(context, collectinonId, hierarchyItem);
        }

        /// <summary>
        /// Bulk-inserts already built collections and then their nesting items. No title check,
        /// metadata, tree entry, sort order, audit entry or revision mark is written here.
        /// Collections whose Items is null add no nesting items, and an empty list passes straight
        /// through to both managers.
        /// </summary>
        public static void InsertCloned<TCollection, TNestingItem>(List<TCollection> collections, IDBWorkContext context)
            where TCollection : CollectionInfo<TNestingItem>, new()
            where TNestingItem : CollectionNestingItem, new()
        {
            var nestingItemManager = DBContainer.GetManager<ICollectionNestingItemManager<TNestingItem>>(context.DBSession);
            var collectionManager = DBContainer.GetManager<IBaseEntityManager<TCollection>>(context.DBSession);
            collectionManager.Insert(collections);

            var allCollectionItems = collections
                                        .Where(e => e.Items != null)
                                        .SelectMany(e => e.Items)
                                        .ToList();
            nestingItemManager.Insert(allCollectionItems);
        }

        /// <summary>
        /// Creates an empty collection, its metadata and its tree entry, appended after the last
        /// sibling under the parent. The collection, metadata and tree entry all share collectionId
        /// as their key, which is how later lookups find one from another.
        /// </summary>
        public static HierarchyItemMetadata Insert<TCollectinon>(
            IDBWorkContext context,
            Guid collectionId, 
            FlowTreeHierarchyItem hierarchyItem)
            where TCollectinon : CollectionInfo, new()
        {
            // The id is marked for revision history before any write, so it is recorded even when
            // a later insert throws.
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Modified, collectionId);

            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var collectionManager = DBContainer.GetManager<IBaseEntityManager<TCollectinon>>(context.DBSession);
            var hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var sortManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);

            // A root item (null ParentId) has no siblings to clash with, so its title is kept as
            // given.
            if (hierarchyItem.ParentId != null)
            {
                var siblings = hierarchyManager.GetByParentId(hierarchyItem.ParentId.Value);
                if (AssetNameHelper.CheckTitleExists(siblings, hierarchyItem.Title))
                {
                    // Sibling titles are compared without regard to case, so "Images" and "images"
                    // count as a clash. GetOriginalName is passed that same test so the title it
                    // returns is also free among the siblings.
                    hierarchyItem.Title = NameHelper.GetOriginalName(
                        name => siblings.Any(e => name.Equals(e.Title, StringComparison.OrdinalIgnoreCase)),
                        hierarchyItem.Title);
                }
            }

            var collection = new TCollectinon
            {
                Id = collectionId
            };
           
            // The sort order is computed from the current children of the parent before the new
            // tree entry is inserted, so the new item is not counted as its own previous sibling.
            var lastSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy(
                hierarchyItem,
                e => hierarchyManager.GetByParentId(e));

            var metadata = new HierarchyItemMetadata
            {
                Id = collection.Id,
                Type = hierarchyItem.Type,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };

            // The tree entry is linked to the metadata and chained after the last sibling before
            // it is written.
            hierarchyItem.IsReferenced = false;
            hierarchyItem.MetadataId = metadata.Id;
            hierarchyItem.PreviousSiblingId = lastSortOrder.PreviousSiblingId;
            collectionManager.Insert(collection);
            metadataManager.Insert(metadata);
            hierarchyManager.Insert(hierarchyItem);
            sortManager.Insert(lastSortOrder);

            context.GenerateLogItem(AuditEventType.COLLECTION_ADDED, collection.Id);
            return metadata;
        }

        /// <summary>
        /// Inserts a caller-built collection with its tree entry and metadata. Unlike the overload
        /// above, no sort-order row is written and IsReferenced and PreviousSiblingId are left as
        /// the caller set them. Returns the collection and the tree entry, in that order.
        /// </summary>
        public static List<object> Insert<TCollection>(TCollection collectionInfo, FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context)
            where TCollection : CollectionInfo, new()
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Modified, collectionInfo.Id);
            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var hierarchyManager = DBContainer.GetManager <IFlowTreeHierarchyEntityManager>(context.DBSession);
            var assetManager = DBContainer.GetManager<IBaseEntityManager<TCollection>>(context.DBSession);

            // The title is settled on the tree entry first and then copied to the collection, so
            // the collection, the metadata and the tree entry all carry the same final title.
            AssetNameHelper.UpdateTitle(context.DBSession, hierarchyItem);
            collectionInfo.Title = hierarchyItem.Title;

            var metadata = new HierarchyItemMetadata
            {
                Id = collectionInfo.Id,
                Type = hierarchyItem.Type,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };
            metadataManager.Insert(metadata);

            hierarchyItem.MetadataId = metadata.Id;
            hierarchyManager.Insert(hierarchyItem);

            assetManager.Insert(collectionInfo);
            context.GenerateLogItem(AuditEventType.COLLECTION_ADDED, collectionInfo.Id);
            return new List<object>() 
            {
                collectionInfo,
                hierarchyItem
            };
        }

        /// <summary>
        /// Adds one asset to an existing collection, writing the asset's metadata, a nesting item
        /// that links the asset to the collection, and the asset itself. The audit entry is keyed
        /// by the collection id, not the asset id.
        /// </summary>
        public static void InsertItem<TAssetItem, TItem>(IDBWorkContext context, TAssetItem asset, Guid collectionId)
            where TAssetItem : Asset, new()
            where TItem : CollectionNestingItem, new()
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Modified, collectionId);
            // Flowcharts that use this collection are gathered for revision history before the
            // collection changes.
            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LImageCollectionEntity>(context, collectionId);

            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var collectionItemManager = DBContainer.GetManager<ICollectionNestingItemManager<TItem>>(context.DBSession);
            var assetItemManager = DBContainer.GetManager<IBaseEntityManager<TAssetItem>>(context.DBSession);

            var metadata = new HierarchyItemMetadata
            {
                Id = asset.Id,
                Type = asset.Type,
                Title = asset.Title,
                Description = asset.Description
            };
            metadataManager.Insert(metadata);

            // The braces after the constructor are a plain block, not an object initializer; the
            // two assignments run right after construction.
            var collectionItem = new TItem();
            {
                collectionItem.MetadataId = asset.Id;
                collectionItem.CollectionId = collectionId;
            }
            collectionItemManager.Insert(collectionItem);         
            assetItemManager.Insert(asset);
            context.GenerateLogItem(AuditEventType.COLLECTION_ITEM_ADDED, collectionItem.CollectionId);
        }

        /// <summary>
        /// Renames the collection in place when a sibling under parentId already has its title,
        /// ignoring case. Guid.Empty stands for "no parent" and skips the check.
        /// </summary>
        public static void CheckCollectionTitle<TCollection, TItem>(
            TCollection collection,
            Guid parentId,
            IFlowTreeHierarchyEntityManager hierarchyManager)
            where TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            if (parentId == Guid.Empty)
            {
                return;
            }

            var siblings = hierarchyManager.GetByParentId(parentId);
            if (AssetNameHelper.CheckTitleExists(siblings, collection.Title))
            {
                collection.Title = NameHelper.GetOriginalName(
                    name => siblings.Any(e => name.Equals(e.Title, StringComparison.OrdinalIgnoreCase)),
                    collection.Title);
            }
        }
        /// <summary>
        /// Creates a collection that already holds one asset, and writes its tree entry, sort
        /// order, both metadata rows, the asset and the nesting item. The result list always holds,
        /// in order, the collection, the asset and the tree entry.
        /// </summary>
        public static List<BaseAsset> CreateCollection<TCollection, TAssetItem, TItem>(
            TCollection collection,
            TAssetItem assetItem,
            Guid parentId,
            IDBWorkContext context)
            where TCollection : CollectionInfo<TItem>, new()
            where TAssetItem : Asset, new()
            where TItem : CollectionNestingItem, new()
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Modified, collection.Id);

            // All four timestamps take this one value, so the creation and modify times match
            // exactly.
            DateTimeOffset now = DateTime.UtcNow.UtcDateTimeAsUtcOffset();

            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var collectionItemManager = DBContainer.GetManager<ICollectionNestingItemManager<TItem>>(context.DBSession);
            var assetItemManager = DBContainer.GetManager<IBaseEntityManager<TAssetItem>>(context.DBSession);
            var collectionManager = DBContainer.GetManager<IBaseEntityManager<TCollection>>(context.DBSession);
            var hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var sortManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);

            assetItem.DateCreation = new DapperDateTimeOffset(now);
            assetItem.DateModify = new DapperDateTimeOffset(now);
            collection.DateModify = new DapperDateTimeOffset(now);
            collection.DateCreation = new DapperDateTimeOffset(now);

            // The title is checked before the tree entry is built, because the tree entry and the
            // collection metadata copy collection.Title.
            CheckCollectionTitle<TCollection,TItem>(collection, parentId, hierarchyManager);

            var item = new FlowTreeHierarchyItem
            {
                MetadataId = collection.Id,
                ParentId = parentId,
                Type = collection.Type,
                Title = collection.Title,
                Description = collection.Description
            };

            // As in the other Insert, the sort order is read before the new tree entry is
            // inserted.
            var lastSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy(
                item,
                e => hierarchyManager.GetByParentId(e));
            item.PreviousSiblingId = lastSortOrder.PreviousSiblingId;
            hierarchyManager.Insert(item);

            var collectionMetadata = new HierarchyItemMetadata 
            { 
                Id = collection.Id,
                Type = collection.Type,
                Title = collection.Title,
                Description = collection.Description
            };
            metadataManager.Insert(collectionMetadata);
            var assetItemMetadata = new HierarchyItemMetadata
            {
                Id = assetItem.Id,
                Type = assetItem.Type,
                Title = assetItem.Title,
                Description = assetItem.Description
            };
            metadataManager.Insert(assetItemMetadata);
            var collectionItem = new TItem();
            {
                collectionItem.MetadataId = assetItem.Id;
                collectionItem.CollectionId = collection.Id;
            }
            assetItemManager.Insert(assetItem);
            collectionManager.Insert(collection);
            collectionItemManager.Insert(collectionItem);
            // Items is set only after the inserts, so it holds just the new nesting item when the
            // collection is returned.
            collection.Items = new List<TItem> { collectionItem };
            var assets = new List<BaseAsset>();
            assets.Add(collection);
            assets.Add(assetItem);
            assets.Add(item);
            sortManager.Insert(lastSortOrder);
            context.GenerateLogItem(AuditEventType.COLLECTION_ADDED, collection.Id);
            context.GenerateLogItem(AuditEventType.COLLECTION_ITEM_ADDED, collectionItem.CollectionId);
            return assets;
        }

        /// <summary>
        /// Removes one asset from a collection. The asset is flagged IsDeleted, its L values are
        /// removed, then the asset and the nesting item are deleted, and the collection is read
        /// back with its remaining items.
        /// </summary>
        public static TCollection RemoveItem<TCollection, TAssetItem, TItem, TLItem>(TItem item, IDBWorkContext context)
            where TCollection : CollectionInfo<TItem>, new()
            where TAssetItem : Asset, new()
            where TItem : CollectionNestingItem, new()
            where TLItem : LCollectionItemEntity, new()
        {
            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LImageCollectionEntity>(context, item.CollectionId);

            var collectionItemManager = DBContainer.GetManager<ICollectionNestingItemManager<TItem>>(context.DBSession);
            var collectionItemValueManager = DBContainer.GetManager<ILCollectionItemEntityManager<TLItem>>(context.DBSession);
            var assetItemManager = DBContainer.GetManager<IBaseEntityManager<TAssetItem>>(context.DBSession);

            // Get is assumed to find the asset. A missing asset would fail on the next line.
            var assetItem = assetItemManager.Get(item.MetadataId);
            assetItem.IsDeleted = true;
            var lCollectionItems = collectionItemValueManager.GetByImageIds(new List<Guid> { item.MetadataId });
            collectionItemValueManager.Delete(lCollectionItems);
            context.GenerateLogItem(AuditEventType.ASSET_DELETED, assetItem.Id);

            // The audit entry is written before the delete, while assetItem is still loaded.
            UnitOfWorkFactory.Delete(assetItem, context);
            collectionItemManager.Delete(item);
            // The read-back uses the same session, so it sees the deletes made above.
            return Get<TCollection, TItem>(context.DBSession, item.CollectionId);
        }

        #region Get

        public static List<TCollection> Get<TCollection, TItem>() where 
            TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            return DBSessionHelper.Main.Execute((session) => Get<TCollection, TItem>(session));
        }

        public static List<TCollection> Get<TCollection, TItem>(List<Guid> elementIds)
            where TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            return DBSessionHelper.Main.Execute((session) => Get<TCollection, TItem>(session, elementIds));
        }

        public static List<TCollection> Get<TCollection, TItem>(IDBSession session, List<Guid> collectionIds) where
            TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            return Get<TCollection, TItem>(session, manager => manager.Get(collectionIds).ToList());
        }

        public static List<TCollection> Get<TCollection, TItem>(IDBSession session) where
            TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            return Get<TCollection, TItem>(session, manager => manager.Get().ToList());
        }

        /// <summary>
        /// Loads collections through the given selector and fills in each one's Items. Every
        /// nesting item is read and grouped by CollectionId, so the cost grows with all items, not
        /// only those of the selected collections. Collections that have no nesting items are
        /// skipped by the filter and keep whatever Items they had when loaded.
        /// </summary>
        private static List<TCollection> Get<TCollection, TItem>(
            IDBSession session,
            Func<IBaseEntityManager<TCollection>, List<TCollection>> getCollections)
            where TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            var itemManager = DBContainer.GetManager<ICollectionNestingItemManager<TItem>>(session);
            var collectionManager = DBContainer.GetManager<IBaseEntityManager<TCollection>>(session);
            var collections = getCollections(collectionManager);

            var allItems = itemManager.Get().GroupBy(e => e.CollectionId).ToDictionary(e => e.Key, e => e.ToList());
            foreach (var entity in collections.Where(e => allItems.ContainsKey(e.Id)))
            {
                List<TItem> items;
                if (allItems.TryGetValue(entity.Id, out items))
                {
                    entity.Items = items;
                }
                else
                {
                    entity.Items = new List<TItem>();
                }
            }

            return collections;
        }

        #endregion

        #region Get concrete CollectionItem

        public static TCollection Get<TCollection, TItem>(Guid id)
            where TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            return DBSessionHelper.Main.Execute((session) => Get<TCollection, TItem>(session, id));
        }

        /// <summary>
        /// Reads one collection and its items. If the collection is not found, setting Items
        /// throws.
        /// </summary>
        private static TCollection Get<TCollection, TItem>(IDBSession session, Guid id) 
            where TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            var itemManager = DBContainer.GetManager<ICollectionNestingItemManager<TItem>>(session);
            var collressionManager = DBContainer.GetManager<IBaseEntityManager<TCollection>>(session);
            var collection = collressionManager.Get(id);
            collection.Items = itemManager.GetByCollectionId(id).ToList();
            return collection;
        }

        #endregion

        public static List<TItem> GetCollectionItems<TCollection, TItem>(IDBSession session, Guid collectionId) 
            where TCollection : CollectionInfo<TItem>, new()
            where TItem : CollectionNestingItem, new()
        {
            return DBContainer.GetManager<ICollectionNestingItemManager<TItem>>(session).GetByCollectionId(collectionId).ToList();
        }

        /// <summary>
        /// Bulk-inserts image collections and any nested items, then writes one audit entry per
        /// collection.
        /// </summary>
        public static void InsertImageCollectionInfoList(IDBWorkContext context, List<ImageCollectionInfo> imageCollectionInfoList)
        {
            context.RevisionInfo.AddAffected<ImageCollectionInfo>(RevisionHistoryInfoType.Modified, imageCollectionInfoList);
            DBContainer.GetManager<IBaseEntityManager<ImageCollectionInfo>>(context.DBSession).Insert(imageCollectionInfoList);

            List<ImageCollectionNestingItem> allCollectionItems = imageCollectionInfoList
                                                            .Where(e => e.Items != null)
                                                            .SelectMany(e => e.Items)
                                                            .ToList();

            // Nesting items are inserted only when there are some, so collections without items
            // add no flowchart revision records.
            if (allCollectionItems.Any())
            {
                InsertImageCollectionNestingItemInfoList(context, allCollectionItems);
            }

            imageCollectionInfoList.ForEach(l => context.GenerateLogItem(AuditEventType.COLLECTION_ADDED, l.Id));
        }

        public static void InsertImageCollectionNestingItemInfoList(IDBWorkContext context, List<ImageCollectionNestingItem> imageCollectionNestingItemList)
        {
            // Distinct, because many nesting items share one collection and each collection needs
            // marking only once.
            List<Guid> affectedCollectionIds = imageCollectionNestingItemList
                                                        .Select(e => e.CollectionId)
                                                        .Distinct()
                                                        .ToList();

            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Modified, affectedCollectionIds);
            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LImageCollectionEntity>(context, affectedCollectionIds);
            DBContainer.GetManager<ICollectionNestingItemManager<ImageCollectionNestingItem>>(context.DBSession).Insert(imageCollectionNestingItemList);
        }

        /// <summary>
        /// Deletes the collections found among assetIds together with their nesting items. Ids that
        /// are not collections of this type are dropped after the lookup, so nesting items and
        /// usage properties are only removed for real collections. Affected flowcharts are still
        /// gathered for every id passed in.
        /// </summary>
        public static void Delete<TCollectinon, TNestingItem, TLInfoValue>(IDBWorkContext context, List<Guid> assetIds, Boolean deleteUsage)
            where TCollectinon : CollectionInfo<TNestingItem>, new()
            where TNestingItem : CollectionNestingItem, new()
            where TLInfoValue : LCollectionEntity, new()
        {
            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<TLInfoValue>(context, assetIds);
            var nestingManager = DBContainer.GetManager<ICollectionNestingItemManager<TNestingItem>>(context.DBSession);
            var collectionManager = DBContainer.GetManager<IBaseEntityManager<TCollectinon>>(context.DBSession);
            var collections = collectionManager.Get(assetIds).ToList();
            assetIds = collections.Select(e => e.Id).ToList();
            var nestingItems = nestingManager.GetByCollectionIds(assetIds);
            // The nesting items are read before the collections are deleted. Both deletes go
            // through the same session.
            collectionManager.Delete(collections);
            nestingManager.Delete(nestingItems);
            if (deleteUsage)
            {
                FlowPropertyUnitOfWork.DeleteUsageProperties<TLInfoValue>(context.DBSession, assetIds);
            }
        }

        /// <summary>
        /// Marks the collection for revision history and logs the update, then delegates the change
        /// to the tree-hierarchy update and returns its result.
        /// </summary>
        public static List<object> Update(ImageCollectionInfo entity, IDBWorkContext context)
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Modified, entity.Id);
            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LImageCollectionEntity>(context, entity.Id);

            context.GenerateLogItem(AuditEventType.COLLECTION_UPDATED, entity.Id);
            return FlowTreeHierarchyItemUnitOfWork.UpdateHierarchyInfo<ImageCollectionInfo>(entity, context.DBSession);
        }
    }
}
