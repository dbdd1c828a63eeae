using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using Calvanix.Common.Helpers;
using PrineRo.AutomationStudio.Common;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Unit-of-work operations on the flow tree. Every method gets its managers from DBContainer
    /// for the given session, so all writes in one call share that session.
    /// </summary>
    public static class FlowTreeHierarchyItemUnitOfWork
    {
        /// <summary>
        /// Inserts a tree item with new metadata at the end of its parent's children. If a sibling
        /// already has the title, the title is changed with NameHelper first. Returns the
        /// neighbouring sort-order row that was re-linked, or null.
        /// </summary>
        public static NotificationModel<FlowTreeHierarchyItem> Insert(
            IDBWorkContext context, FlowTreeHierarchyItem hierarchyItem)
        {
            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var sortOrderManager =
                DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);
            var flowTreeHierarchyItemManager =
                DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            // The sort order is computed before the item is stored, so the last existing child
            // becomes the new item's previous sibling.
            var sortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy(hierarchyItem,
                                                                           flowTreeHierarchyItemManager
                                                                              .GetByParentId);

            // Root items (no parent) are not checked for duplicate titles.
            if (hierarchyItem.ParentId != null)
            {
                var siblings = flowTreeHierarchyItemManager.GetByParentId(hierarchyItem.ParentId.Value);

                if (AssetNameHelper.CheckTitleExists(siblings, hierarchyItem.Title))
                {
                    // The replacement title is tested against the siblings case-insensitively, so
                    // "Flow" and "flow" count as the same name.
                    hierarchyItem.Title =
                        NameHelper.GetOriginalName(name => siblings.Any(e =>
                                                                            name.Equals(e.Title,
                                                                                        StringComparison
                                                                                           .OrdinalIgnoreCase)),
                                                   hierarchyItem.Title);
                }
            }

            // The metadata takes the title after any renaming, so the metadata and the tree item
            // always agree.
            var metadata = new HierarchyItemMetadata
            {
                Type = hierarchyItem.Type,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };
            hierarchyItem.IsReferenced = false;
            // This reads metadata.Id before the metadata is inserted. It relies on Id being set
            // when the HierarchyItemMetadata object is constructed.
            hierarchyItem.MetadataId = metadata.Id;
            hierarchyItem.PreviousSiblingId = sortOrder.PreviousSiblingId;

            // The metadata is inserted before the item that references it, and the item before its
            // sort-order row.
            metadataManager.Insert(metadata);
            flowTreeHierarchyItemManager.Insert(hierarchyItem);
            var updatedSortOrder = sortOrderManager.InsertAndMoveNext(sortOrder,
                                                                      hierarchyItem,
                                                                      flowTreeHierarchyItemManager
                                                                         .GetByParentId);
            context.GenerateLogItem(AuditEventType.HierarchyCreated, hierarchyItem.Id);

            return new NotificationModel<FlowTreeHierarchyItem>
            {
                SortOrderUpdatedList = updatedSortOrder == null
                                           ? null
                                           : new List<(Guid, Guid?)>
                                           {
                                               (updatedSortOrder.Id, updatedSortOrder.PreviousSiblingId)
                                           }
            };
        }

        /// <summary>
        /// Bulk-inserts items without metadata, sort order or title checks. Only folder items get a
        /// HierarchyCreated log entry.
        /// </summary>
        public static void InsertList(IDBWorkContext context,
                                      List<FlowTreeHierarchyItem> hierarchyItemList)
        {
            var flowTreeHierarchyItemManager =
                DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            flowTreeHierarchyItemManager.Insert(hierarchyItemList);

            hierarchyItemList.Where(it => it.Type == EnumAssetHierarchyType.FolderAsset)
                             .ForEach(it =>
                                      {
                                          context.GenerateLogItem(AuditEventType.HierarchyCreated, it.Id);
                                      });
        }

        /// <summary>
        /// Stores the sort-order rows exactly as given, with no re-linking of neighbours.
        /// </summary>
        public static void InsertSortOrderList(IDBSession session,
                                               List<FlowTreeHierarchyItemSortOrder> flowHItemsSortOrderList)
        {
            var sortOrderManager =
                DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(session);

            sortOrderManager.Insert(flowHItemsSortOrderList);
        }

        /// <summary>
        /// The id argument is not used. The metadata id is always freshly generated by the
        /// four-argument CreateHierarchyItem overload.
        /// </summary>
        public static FlowTreeHierarchyItem InsertHierarchy(
            IDBWorkContext context,
            Guid id,
            string title,
            string description,
            Guid parentId,
            EnumAssetHierarchyType type)
        {
            var entity = CreateHierarchyItem(title, description, parentId, type);

            Insert(context, entity);

            return entity;
        }

        /// <summary>
        /// Sends the item to the unit of work for its asset type. Image collections, interactive
        /// images and data files return null, so callers get no sort-order notification for them.
        /// Every other type, folders included, goes through Insert.
        /// </summary>
        public static NotificationModel<FlowTreeHierarchyItem> InsertHierarchy(
            FlowTreeHierarchyItem hierarchyItem,
            IDBWorkContext context)
        {
            switch (hierarchyItem)
            {
                case FlowTreeHierarchyItem imageCollectionInfo
                    when imageCollectionInfo.Type == EnumAssetHierarchyType.ImageCollection:
                    CollectionUnitOfWork.Insert<ImageCollectionInfo>(imageCollectionInfo, context);
                    break;
                case FlowTreeHierarchyItem subFlow when subFlow.Type == EnumAssetHierarchyType.SubFlow:
                    return SubFlowUnitOfWork.Insert(subFlow, context);
                case FlowTreeHierarchyItem flow when flow.Type == EnumAssetHierarchyType.Flow:
                    return FlowUnitOfWork.Insert(flow, context);
                case FlowTreeHierarchyItem interactiveImageInfo
                    when interactiveImageInfo.Type == EnumAssetHierarchyType.InteractiveImage:
                    InteractiveImageUnitOfWork.Insert(interactiveImageInfo, context);
                    break;
                case FlowTreeHierarchyItem dataFileInfo when dataFileInfo.Type == EnumAssetHierarchyType.DataFile:
                    DataFileUnitOfWork.Insert(dataFileInfo, context);
                    break;
                default:
                    return Insert(context, hierarchyItem);
            }

            return null;
        }

        /// <summary>
        /// Saves a tree item. A title or description change first records revision history, then
        /// updates the metadata row. A rename and a move each get their own audit entry.
        /// </summary>
        public static List<object> Update(FlowTreeHierarchyItem entity, IDBWorkContext context)
        {
            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            var flowTreeHierarchyItemManager =
                DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var oldMetadata = metadataManager.Get(entity.MetadataId);
            var oldHierarchyItem = flowTreeHierarchyItemManager.Get(entity.Id);

            if (oldMetadata.Title != entity.Title
             || oldMetadata.Description != entity.Description)
            {
                // Revision history is collected from the metadata before its fields are
                // overwritten below.
                RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryOnMetadataChanged(context, oldMetadata);

                if (oldMetadata.Title != entity.Title)
                {
                    var message = AuditLogMessages.GetHierarchyRenamedDescription(oldMetadata.Title, entity.Title);
                    context.GenerateLogItem(AuditEventTypeGenerator.GetEventTypeByHierarchy(entity.Type, false),
                                            entity.Id,
                                            message);
                }

                oldMetadata.Title = entity.Title;
                oldMetadata.Description = entity.Description;
                metadataManager.Update(oldMetadata);
            }

            // DateModify is stamped on every update, even when nothing else changed.
            entity.DateModify = new DapperDateTimeOffset();

            // A move is logged only when both the old and the new parent are non-null. Moves to or
            // from the root are saved without a move entry.
            if (oldHierarchyItem.ParentId != entity.ParentId)
            {
                if (oldHierarchyItem.ParentId != null && entity.ParentId != null)
                {
                    // The old path must be read before Update. The new path is read after it, so
                    // the message shows both locations.
                    var oldPath = flowTreeHierarchyItemManager.GetHierarchyItemPath(oldHierarchyItem.ParentId.Value);

                    flowTreeHierarchyItemManager.Update(entity);

                    var newPath = flowTreeHierarchyItemManager.GetHierarchyItemPath(entity.ParentId.Value);

                    var message = AuditLogMessages.GetHierarchyMoved(oldPath, newPath);
                    var type = AuditEventTypeGenerator.GetEventTypeByHierarchy(entity.Type, true);
                    context.GenerateLogItem(type, entity.Id, message);

                    return new List<object> {entity};
                }
            }

            flowTreeHierarchyItemManager.Update(entity);

            return new List<object> {entity};
        }

        /// <summary>
        /// Single-item convenience wrapper for the list overload.
        /// </summary>
        public static NotificationModel<FlowTreeHierarchyItem> Delete(FlowTreeHierarchyItem entity,
                                                                      IDBWorkContext context)
        {
            return Delete(new List<FlowTreeHierarchyItem> {entity}, context);
        }

        /// <summary>
        /// Deletes the items and all their descendants. Unless skipInfo is set, it also deletes the
        /// assets behind the removed items. It then re-links the siblings that followed the deleted
        /// items.
        /// </summary>
        public static NotificationModel<FlowTreeHierarchyItem> Delete(List<FlowTreeHierarchyItem> entities,
                                                                      IDBWorkContext context,
                                                                      bool skipInfo = false)
        {
            var flowTreeHierarchyItemManager =
                DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var sortOrderManager =
                DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);

            // The returned list includes the descendants, so the asset cleanup and logging below
            // cover the whole subtree.
            var deletedHierarchyItems = flowTreeHierarchyItemManager.DeleteItemAndChilds(entities);
            // Metadata ids are grouped by asset type, so each type's unit of work runs once with a
            // batch of ids.
            var deletedHierarchyItemsGr = deletedHierarchyItems.GroupBy(e => e.Type)
                                                               .ToDictionary(e => e.Key,
                                                                             e => e.Select(__ => __.MetadataId)
                                                                                  .ToList());

            if (!skipInfo)
            {
                foreach (var deletedHierarchyItemsDic in deletedHierarchyItemsGr)
                {
                    DeleteInfo(deletedHierarchyItemsDic.Key, context, deletedHierarchyItemsDic.Value);
                }
            }

            // Only the items passed in are re-linked. Descendants disappear together with their
            // parents, so their order does not need repair.
            var updatedSortOrderList = sortOrderManager.UpdateNextEntitiesSortOrder(
                entities.Select(e =>
                                    new FlowTreeHierarchyItemSortOrder
                                    {
                                        Id = e.Id,
                                        PreviousSiblingId = e.PreviousSiblingId
                                    }).ToList());

            // Folder deletions are logged here by MetadataId. Other asset types are logged in
            // DeleteInfo.
            deletedHierarchyItems.Where(it => it.Type == EnumAssetHierarchyType.FolderAsset)
                                 .ForEach(it =>
                                          {
                                              context.GenerateLogItem(AuditEventType.HierarchyDeleted, it.MetadataId);
                                          });

            // SortOrderUpdatedList is never null; null results from the manager become an empty
            // list. DeletedInfos lists only non-folder assets.
            return new NotificationModel<FlowTreeHierarchyItem>
            {
                SortOrderUpdatedList = updatedSortOrderList?.Where(e => e != null)
                                                           .Select(e => (e.Id, e.PreviousSiblingId))
                                                           .ToList() ?? new List<(Guid, Guid?)>(),
                DeletedInfos = deletedHierarchyItems.Where(it => it.Type != EnumAssetHierarchyType.FolderAsset)
                                                    .Select(it => (it.MetadataId, it.Type))
                                                    .ToList()
            };
        }

        /// <summary>
        /// Deletes the assets for a batch of metadata ids of one type and logs one deletion entry
        /// per id. Folders and types not listed here do nothing. deleteUsage is not passed for
        /// SubFlow or Flow.
        /// </summary>
        public static void DeleteInfo(EnumAssetHierarchyType entityType,
                                      IDBWorkContext context,
                                      List<Guid> entityMetadataId,
                                      bool deleteUsage = true)
        {
            switch (entityType)
            {
                case EnumAssetHierarchyType.InteractiveImage:
                    InteractiveImageUnitOfWork.Delete(context, entityMetadataId, deleteUsage);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.InteractiveImageDeleted,
                                                                         it);
                                             });

                    break;

                case EnumAssetHierarchyType.WebElement:
                    WebElementUnitOfWork.Delete(context, entityMetadataId, deleteUsage);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.WebElementDeleted, it);
                                             });

                    break;

                case EnumAssetHierarchyType.DesktopElement:
                    DesktopElementUnitOfWork.Delete(context, entityMetadataId, deleteUsage);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.DesktopElementDeleted, it);
                                             });

                    break;

                case EnumAssetHierarchyType.DataFile:
                    DataFileUnitOfWork.Delete(context, entityMetadataId, deleteUsage);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.DataFileDeleted, it);
                                             });

                    break;

                case EnumAssetHierarchyType.ImageCollection:
                    CollectionUnitOfWork.Delete<ImageCollectionInfo,
                        ImageCollectionNestingItem,
                        LImageCollectionEntity>(
                        context, entityMetadataId, deleteUsage);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.ImageCollectionDeleted,
                                                                         it);
                                             });

                    break;

                case EnumAssetHierarchyType.SubFlow:
                    SubFlowUnitOfWork.Delete(context, entityMetadataId);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.SubflowDeleted, it);
                                             });

                    break;

                case EnumAssetHierarchyType.Flow:
                    FlowUnitOfWork.Delete(context.DBSession, entityMetadataId);
                    entityMetadataId.ForEach(it =>
                                             {
                                                 context.GenerateLogItem(AuditEventType.FlowDeleted, it);
                                             });
                    break;

                case EnumAssetHierarchyType.FolderAsset:

                    break;
            }
        }

        /// <summary>
        /// Updates an asset and, if its title, description or type changed, its metadata. Returns
        /// the changed tree items and the asset so they can be sent out as notifications.
        /// </summary>
        public static List<object> UpdateHierarchyInfo<T>(T info, IDBSession session) where T : Asset, new()
        {
            var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(session);
            var hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
            var infoManager = DBContainer.GetManager<IBaseEntityManager<T>>(session);

            var isNameChanged = false;

            // The asset Id is used as the metadata id, so it must match the metadata row.
            var oldInfo = metadataManager.Get(info.Id);

            if (info.Title != oldInfo.Title
             || info.Description != oldInfo.Description
             || info.Type != oldInfo.Type)
            {
                // Despite the name, this is also set for description-only or type-only changes,
                // which still triggers the sibling title check below.
                isNameChanged = true;

                oldInfo.Description = info.Description;
                oldInfo.Title = info.Title;
                oldInfo.Type = info.Type;

                // The metadata is updated before the duplicate check. Throwing afterwards relies
                // on the surrounding session not committing that write.
                metadataManager.Update(oldInfo);
            }

            info.DateModify = new DapperDateTimeOffset();

            var list = new List<object>();

            if (isNameChanged)
            {
                var hierarchyItems = hierarchyManager.GetByMetadataId(info.Id);
                // Only the first tree item that references this metadata is checked against its
                // siblings.
                var hierarchyItem = hierarchyItems.FirstOrDefault();

                if (hierarchyItem != null)
                {
                    if (hierarchyItem.ParentId != null)
                    {
                        // The asset itself is excluded, so keeping the same title is not reported
                        // as a clash.
                        var sibling =
                            hierarchyManager.GetByParentId(hierarchyItem.ParentId.Value)
                                            .Where(it => it.MetadataId != info.Id)
                                            .ToList();

                        if (AssetNameHelper.CheckTitleExists(sibling, info.Title))
                        {
                            throw new ControllerDbException(ControllerErrorCode.AssetExistErrorCode);
                        }
                    }
                }

                list.AddRange(hierarchyItems);
            }

            infoManager.Update(info);
            list.Add(info);

            return list;
        }

        /// <summary>
        /// The asset Id becomes the item's MetadataId. The item gets a new Id of its own.
        /// </summary>
        public static FlowTreeHierarchyItem CreateHierarchyItem(Asset asset, Guid parentId)
        {
            return CreateHierarchyItem(asset.Id, asset.Title, asset.Description, parentId, asset.Type);
        }

        public static HierarchyItemMetadata CreateHierarchyItemMetadata(FlowTreeHierarchyItem hierarchy)
        {
            var metadata = new HierarchyItemMetadata();

            metadata.Id = hierarchy.MetadataId;
            metadata.Type = hierarchy.Type;
            metadata.Title = hierarchy.Title;
            metadata.Description = hierarchy.Description;

            return metadata;
        }

        /// <summary>
        /// Id is always new. The id argument goes to MetadataId.
        /// </summary>
        public static FlowTreeHierarchyItem CreateHierarchyItem(Guid id,
                                                                string title,
                                                                string description,
                                                                Guid parentId,
                                                                EnumAssetHierarchyType type)
        {
            return new FlowTreeHierarchyItem
            {
                Id = Guid.NewGuid(),
                MetadataId = id,
                Title = title,
                Description = description,
                ParentId = parentId,
                Type = type
            };
        }

        public static FlowTreeHierarchyItem CreateHierarchyItem(string title,
                                                                string description,
                                                                Guid parentId,
                                                                EnumAssetHierarchyType type)
        {
            return CreateHierarchyItem(Guid.NewGuid(), title, description, parentId, type);
        }

        /// <summary>
        /// Deletes empty folders repeatedly until none are left. Removing a folder can empty its
        /// parent, so each pass may expose new empty folders. For example, folders A/B/C with C
        /// empty are removed in three passes. Returns every folder removed.
        /// </summary>
        public static List<FlowTreeHierarchyItem> RemoveEmptyFolders(IDBSession session)
        {
            var result = new List<FlowTreeHierarchyItem>();
            var manager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
            var emptyFolders = manager.GetEmptyFolders();

            if (emptyFolders != null
             && emptyFolders.Any())
            {
                foreach (var emptyFolder in emptyFolders)
                {
                    // Only the tree rows are deleted here. No metadata, sort-order re-linking or
                    // audit entries are handled.
                    manager.Delete(emptyFolder);
                }

                result.AddRange(emptyFolders);
                result.AddRange(RemoveEmptyFolders(session));
            }

            return result;
        }

        public static List<FlowTreeHierarchyItem> GetByParentId(Guid parentId, IDBSession session)
        {
            var manager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);

            return manager.GetByParentId(parentId);
        }

        /// <summary>
        /// Saves each sort-order row separately, in list order.
        /// </summary>
        public static void UpdateFlowTreeHierarchyItemSortOrders(
            List<FlowTreeHierarchyItemSortOrder> items,
            IDBSession session)
        {
            var sortOrderManager =
                DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(session);

            items.ForEach(e => sortOrderManager.Update(e));
        }

        /// <summary>
        ///     Creates folder with folderNames param name. If the leading FolderNames[i] already exist
        ///     they are reused and skipped
        /// </summary>
        /// <param name="context">Database context</param>
        /// <param name="targetAssetId">TargetAssetId</param>
        /// <param name="folderNames">Folder hierarchy to create</param>
        /// <returns>Empty array in case when no new folder is created</returns>
        public static BaseAsset[] CreateFolderHierarchy(IDBWorkContext context,
                                                        Guid targetAssetId,
                                                        string[] folderNames)
        {
            var itemManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var targetAsset = itemManager.Get(targetAssetId);

            if (targetAsset == null)
            {
                throw new ControllerDbException(ControllerErrorCode.ItemNotFoundErrorCode);
            }

            if (!targetAsset.CanHierarchyItemCreateFolder())
            {
                throw new ControllerDbException(ControllerErrorCode.AccessDeniedErrorCode);
            }

            var createdFolders = new List<BaseAsset>();
            var parentId = targetAssetId;
            var skip = true;

            // Existing folders are reused only from the start of the path. After the first missing
            // name, every later name is created as new, even if a folder with that name exists.
            foreach (var folderName in folderNames)
            {
                if (skip)
                {
                    var folder = itemManager.GetFirstChildWithTheSameName(parentId, folderName);

                    if (folder != null)
                    {
                        // An existing item with the same name that cannot hold folders stops the
                        // whole operation, instead of a sibling with a changed name being created.
                        if (!folder.CanHierarchyItemCreateFolder())
                        {
                            throw new ControllerDbException(ControllerErrorCode.ParentErrorCode);
                        }

                        parentId = folder.Id;
                        continue;
                    }

                    // No more folders can be skipped
                    skip = false;
                }

                var newFolder = CreateHierarchyItem(
                    folderName,
                    "Created using API",
                    parentId,
                    EnumAssetHierarchyType.FolderAsset);

                // Insert can change the title if it duplicates a sibling. The returned item
                // carries the final title.
                Insert(context, newFolder);
                createdFolders.Add(newFolder);
                parentId = newFolder.Id;
            }

            return createdFolders.ToArray();
        }

        /// <summary>
        /// Folders, flows and subflows are the only item types that may contain folders.
        /// </summary>
        private static bool CanHierarchyItemCreateFolder(this FlowTreeHierarchyItem item)
        {
            return item.Type == EnumAssetHierarchyType.FolderAsset ||
                   item.Type == EnumAssetHierarchyType.Flow ||
                   item.Type == EnumAssetHierarchyType.SubFlow;
        }

        /// <summary>
        /// The ids are matched against MetadataId, not the tree item Id.
        /// </summary>
        public static List<FlowTreeHierarchyItem> GetTreeHierarchyItemsByMetadataIds(List<Guid> metadataOrInfoIds,
                                                                                     IDBSession session)
        {
            var itemManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);

            return itemManager.GetByMetadataIds(metadataOrInfoIds);
        }
    }
}
