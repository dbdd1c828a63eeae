using PrineRo.Common.Helpers;
using PrineRo.Common.Constants;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.Base.DB;
using PrineRo.Common;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using Calvanix.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class ImportExportUnitOfWork
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();


        public static (NotificationModel<FlowTreeHierarchyItem>, FlowInfo[], SubFlowInfo[]) InsertFlowTreeHierarchyItemList(
            List<FlowTreeHierarchyItem> flowTreeHierarchyItems,
            IDBWorkContext context,
            Guid? attachToItemId,
            HashSet<Guid> existingParentItemsWithCollision
        )
        {
            var session = context.DBSession;
            FlowTreeHierarchyItem item = null;
            if (attachToItemId.HasValue)
            {
                item = UnitOfWorkFactory.Get<FlowTreeHierarchyItem>(attachToItemId.Value);
                if (item != null)
                {
                    var attachTargetId = item.Id;
                    var topLevelItems = flowTreeHierarchyItems
                        .Where(e => flowTreeHierarchyItems.All(_ => _.Id != e.ParentId)).ToList();
                    topLevelItems.ForEach(e => { e.ParentId = attachTargetId; });
                }
            }

            if (item == null)
            {
                // Imported items whose parent is not among the imported items are re-parented to
                // the attach target; when no target is given or it cannot be loaded, they go under
                // the root folder instead.
                var itemsWithArbitaryParent = flowTreeHierarchyItems
                    .Where(e => flowTreeHierarchyItems.All(_ => _.Id != e.ParentId)).ToList();

                var root = UnitOfWorkFactory.Get<FlowTreeHierarchyItem>(
                    GlobalConstants.RootFolderId);

                itemsWithArbitaryParent.ForEach(e => { e.ParentId = root.Id; });
                item = root;
            }

            var notificationModel = new NotificationModel<FlowTreeHierarchyItem>();

            var changedFlowInfos = new Dictionary<Guid, FlowInfo>();
            var changedSubInfos = new Dictionary<Guid, SubFlowInfo>();

            foreach (var parentItem in flowTreeHierarchyItems.GroupBy(e => e.ParentId.GetValueOrDefault(Guid.Empty))
                .ToDictionary(e => e.Key, e => new List<FlowTreeHierarchyItem>(e)))
            {
                Guid? previousSiblingId = null;
                // Only groups under the attach target, or under a parent flagged as colliding, are
                // merged with children already stored; any other group is a new subtree and only
                // needs ordering among itself.
                if (parentItem.Key == item.Id || existingParentItemsWithCollision.Contains(parentItem.Key))
                {
                    var existingItemChildren = FlowTreeHierarchyItemUnitOfWork.GetByParentId(parentItem.Key, session);
                    // Renaming runs before sorting so that the sort sees the final titles.
                    var changedLists = RenameDuplicateNamesInInsertedList(existingItemChildren, parentItem.Value, session);
                    changedFlowInfos.TryAddRange(changedLists.Item1);
                    changedSubInfos.TryAddRange(changedLists.Item2);

                    // New and existing siblings are sorted together and rechained, so each item's
                    // PreviousSiblingId points to the one before it and the first gets null. With
                    // sorted items A, B, C, A gets null, B gets A and C gets B.
                    foreach (var e in ImportExportHelper.Sort(parentItem.Value.Concat(existingItemChildren).ToList()).ToList()) {
                        e.PreviousSiblingId = previousSiblingId;
                        previousSiblingId = e.Id;
                        notificationModel.SortOrderUpdatedList.Add((e.Id, e.PreviousSiblingId));
                    }




                    // The snapshot is taken after the rechain loop, so it holds the new links of
                    // the existing children.
                    var existingSortOrderList = existingItemChildren.Select(e => new FlowTreeHierarchyItemSortOrder
                    {
                        Id = e.Id,
                        PreviousSiblingId = e.PreviousSiblingId
                    }).ToList();

                    // Existing children are updated in place, while imported items are inserted
                    // below together with their sort orders.
                    existingItemChildren.ForEach(e => FlowTreeHierarchyItemUnitOfWork.Update(e, context));
                    FlowTreeHierarchyItemUnitOfWork.UpdateFlowTreeHierarchyItemSortOrders(existingSortOrderList, session);
                }
                else
                {
                    foreach (var e in ImportExportHelper.Sort(parentItem.Value).ToList()) {
                        e.PreviousSiblingId = previousSiblingId;
                        previousSiblingId = e.Id;
                        notificationModel.SortOrderUpdatedList.Add((e.Id, e.PreviousSiblingId));
                    }
                }
            }

            // PreviousSiblingId has been set for every imported item by now, because each one
            // belongs to exactly one parent group.
            var sortOrdersList = flowTreeHierarchyItems.Select(e => new FlowTreeHierarchyItemSortOrder
            {
                Id = e.Id,
                PreviousSiblingId = e.PreviousSiblingId
            }).ToList();

            FlowTreeHierarchyItemUnitOfWork.InsertSortOrderList(session, sortOrdersList);

            FlowTreeHierarchyItemUnitOfWork.InsertList(context, flowTreeHierarchyItems);

            // Each flow and subflow info appears once in the result, since TryAddRange keeps the
            // first entry for an id.
            return (notificationModel, changedFlowInfos.Values.ToArray(), changedSubInfos.Values.ToArray());
        }





        /// <summary>
        /// Renames each inserted item whose title clashes, ignoring case, with an existing sibling
        /// or with an inserted item handled earlier. The new title is pushed to the metadata and to
        /// the matching flow or subflow info. The returned dictionaries are keyed by info id.
        /// </summary>
        private static (Dictionary<Guid, FlowInfo>, Dictionary<Guid, SubFlowInfo>)
            RenameDuplicateNamesInInsertedList(List<FlowTreeHierarchyItem> existingItemChildren,
                List<FlowTreeHierarchyItem> insertedItems,
                IDBSession session)
        {

            var siblings = new List<FlowTreeHierarchyItem>(existingItemChildren);

            var hierarchyManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(session);
            var flowInfoManager = DBContainer.GetManager<IFlowInfoEntityManager>(session);
            var subFlowManager = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(session);

            var changedFlowInfoDict = new Dictionary<Guid, FlowInfo>();
            var changedSubInfoDict = new Dictionary<Guid, SubFlowInfo>();
            foreach (var flowTreeHierarchyItem in insertedItems)
            {
                // NameHelper builds a free title using " Imported " and checks each candidate
                // against the growing sibling list.
                var originalName = NameHelper.GetOriginalName(name => IfTitleExists(siblings, name), flowTreeHierarchyItem.Title, " Imported ");
                // An unchanged title, compared without case, means there was no clash, so nothing
                // is written.
                if (!originalName.Equals(flowTreeHierarchyItem.Title, StringComparison.OrdinalIgnoreCase))
                {
                    var metadata = hierarchyManager.Get(flowTreeHierarchyItem.MetadataId);
                    if (metadata != null)
                    {
                        metadata.Title = originalName;
                        hierarchyManager.Update(metadata);
                    }
                    else
                    {
                        // If no metadata row exists yet it is created here with the new title, so
                        // that the title is not lost.
                        metadata = new HierarchyItemMetadata
                        {
                            Id = flowTreeHierarchyItem.MetadataId,
                            Description = flowTreeHierarchyItem.Description ?? string.Empty,
                            Title = originalName,
                            Type = flowTreeHierarchyItem.Type
                        };
                        hierarchyManager.Insert(metadata);
                    }

                    if (flowTreeHierarchyItem.Type == EnumAssetHierarchyType.Flow)
                    {
                        var flowInfo = flowInfoManager.Get(metadata.Id);
                        if (flowInfo != null)
                        {
                            flowInfo.Title = originalName;
                            // An info is updated at most once per call; a second item pointing to
                            // the same info does not write it again.
                            if (changedFlowInfoDict.TryAdd(flowInfo.Id, flowInfo))
                            {
                                flowInfoManager.Update(flowInfo);
                            }
                        }
                    }

                    if (flowTreeHierarchyItem.Type == EnumAssetHierarchyType.SubFlow)
                    {
                        var flowInfo = subFlowManager.Get(metadata.Id);
                        if (flowInfo != null)
                        {
                            flowInfo.Title = originalName;
                            if(changedSubInfoDict.TryAdd(flowInfo.Id, flowInfo))
                            {
                                subFlowManager.Update(flowInfo);
                            }
                        }
                    }

                    flowTreeHierarchyItem.Title = originalName;
                }

                // Every processed item is added, renamed or not, so that later inserted items
                // cannot take its title.
                siblings.Add(flowTreeHierarchyItem);
            }
            return (changedFlowInfoDict, changedSubInfoDict);


        }
        private static bool IfTitleExists(List<FlowTreeHierarchyItem> siblings, string title)
        {

            // The comparison ignores case, matching the check used for renaming.
            return siblings.Any(e => title.Equals(e.Title, StringComparison.OrdinalIgnoreCase));
        }




        /// <summary>
        /// Collects the tree items of the given assets together with every ancestor that has a
        /// parent, keyed by item id, so a shared folder appears only once.
        /// </summary>
        private static Dictionary<Guid, FlowTreeHierarchyItem> GetAssetInfosHierarchyUpToRoot(IEnumerable<Guid> infoIds, IDBSession session)
        {
            var children = FlowTreeHierarchyItemUnitOfWork.GetTreeHierarchyItemsByMetadataIds(infoIds.ToList(), session);

            var result = new Dictionary<Guid, FlowTreeHierarchyItem>();

            foreach (var child in children)
            {
                var items = FlowTreeItemUsageUnitOfWork.GetItemAndAllItsAncestorsUpToRoot(child.Id, session);
                foreach (var item in items)
                {
                    if (item.ParentId.HasValue)
                    {
                        var hasValue = result.TryGetValue(item.Id, out var value);
                        if (item.Id != child.Id && !hasValue)
                        {
                            // Ancestors are forced to Folder, so that an asset reached only as an
                            // ancestor is exported as a folder.
                            item.Type = EnumAssetHierarchyType.Folder; //To be sure that types in hierarchy doesn't update a type of item with real value
                            result.TryAdd(item.Id, item);
                        }
                        else if (item.Id == child.Id && hasValue) //If flow/subflow is in hierarchy, update it's value
                        {
                            value.Type = item.Type;
                        }
                    }
                }
                // TryAdd keeps the entry from the hierarchy if the child is already there, and
                // that entry got its real type in the branch above.
                result.TryAdd(child.Id, child);
            }

            return result;
        }








        /// <summary>
        /// Builds a flat list of entities for export: each selected item and its descendants, and
        /// for flows their flowchart and every referenced asset, followed by the tree path of those
        /// assets up to root.
        /// </summary>
        public static List<object> GetExportObjects(List<Guid> hierarchyItemIds)
        {
            var result = new List<object>();

            var infoIds = new HashSet<Guid>();

            void AddAssetInfo<T>(List<T> list) where T : BaseAsset
            {
                result.AddRange(list);
                // infoIds removes repeated asset ids for the hierarchy step, but result can still
                // hold the same asset more than once when several flows share it.
                ImportExportHelper.AddIfNotContains(infoIds, list.Select(e => e.Id));
            }

            foreach (var hierarchyItemId in hierarchyItemIds)
            {
                List<FlowTreeHierarchyItem> itemAndAllItsDescendents = new List<FlowTreeHierarchyItem>();
                DBSessionHelper.Main.Execute(session =>
                {
                    itemAndAllItsDescendents = FlowTreeItemUsageUnitOfWork.GetItemAndAllItsDescendents(hierarchyItemId, session).descendants;
                });


                foreach (var flowTreeHierarchyItem in itemAndAllItsDescendents)
                {
                    if (flowTreeHierarchyItem == null)
                    {
                        continue;
                    }
                    // Only flows and folders are exported directly; subflows and other assets come
                    // in through the flowcharts that reference them.
                    if (flowTreeHierarchyItem.Type != EnumAssetHierarchyType.Flow && flowTreeHierarchyItem.Type != EnumAssetHierarchyType.Folder)
                    {
                        continue;
                    }
                    var metadataVo = UnitOfWorkFactory.Get<HierarchyItemMetadata>(flowTreeHierarchyItem.MetadataId);
                    var hierarchyItemSortOrderVo = UnitOfWorkFactory.Get<FlowTreeHierarchyItemSortOrder>(flowTreeHierarchyItem.Id);
                    result.Add(flowTreeHierarchyItem);
                    result.Add(metadataVo);
                    result.Add(hierarchyItemSortOrderVo);
                    if (flowTreeHierarchyItem.Type == EnumAssetHierarchyType.Flow)
                    {
                        //Add flow itself
                        var flowInfo = UnitOfWorkFactory.Get<FlowInfo>(metadataVo.Id);
                        result.Add(flowInfo);

                        var flowchartBo = FlowchartUnitOfWork.Get(flowInfo.FlowchartId);

                        var flowchartBos = new List<Flowchart>() { flowchartBo };

                        //Add all nested subflows, elements and collections
                        var additionalAssets = ExportFlowchartAssetInfos.GetAllFlowchartAssetInfos(flowchartBos);

                        result
                            .AddRange(flowchartBos);

                        AddAssetInfo(additionalAssets.SubFlowInfos);
                        AddAssetInfo(additionalAssets.DesktopElementInfos);
                        AddAssetInfo(additionalAssets.DesktopCollectionInfos);
                        AddAssetInfo(additionalAssets.DesktopCollectionNestingItems);


                        AddAssetInfo(additionalAssets.WebElementInfos);
                        AddAssetInfo(additionalAssets.WebCollectionInfos);
                        AddAssetInfo(additionalAssets.WebCollectionNestingItems);

                        AddAssetInfo(additionalAssets.ImagesInfos);
                        AddAssetInfo(additionalAssets.ImageCollectionInfos);
                        AddAssetInfo(additionalAssets.ImageCollectionNestingItems);

                        AddAssetInfo(additionalAssets.DataFileInfos);
                    }
                }
            }

            // The hierarchy is resolved once, after all flows are gathered, so that shared
            // ancestors are emitted a single time.
            DBSessionHelper.Main.Execute(session =>
            {
                foreach (var assetDict in GetAssetInfosHierarchyUpToRoot(infoIds.ToList(), session))
                {
                    result.Add(assetDict.Value);

                    // Metadata and sort order are built from the item itself rather than loaded.
                    var metadata = ImportExportHelper.CreateMetadata(assetDict.Value);
                    var sortOrder = ImportExportHelper.CreateSortOrder(assetDict.Value);

                    result.Add(metadata);
                    result.Add(sortOrder);
                }
            });

            return result;
        }

        /// <summary>
        /// Dispatches on the runtime list type. Desktop and web elements have their own insert
        /// paths and return early. Image, preview and data-file sources go to the media store. Any
        /// other type not found in TypesEnumDictionary is silently skipped.
        /// </summary>
        public static void InsertAssets<T>(List<T> assets, IDBSession session) where T : IBaseAsset, new()
        {
            var type = typeof(T);

            if (assets is List<DesktopElementInfo> desktopElements)
            {
                DesktopElementUnitOfWork.InsertDesktopInfoList(session, desktopElements);
                return;
            }
            if (assets is List<WebElementInfo> webElements)
            {
                WebElementUnitOfWork.InsertWebInfoList(session, webElements);
                return;
            }

            if (ImportExportHelper.TypesEnumDictionary.ContainsKey(type))
            {
                var manager = DBContainer.GetManager<IBaseEntityManager<T>>(session);

                manager.Insert(assets);
                // Image collection nesting items are not stored on their own, so they are inserted
                // from each collection's Items after the collections themselves.
                if (assets is List<ImageCollectionInfo> imageCollections)
                {
                    var imageCollectionNestingItemEntityManager = DBContainer.GetManager<IBaseEntityManager<ImageCollectionNestingItem>>(session);
                    var imageCollectionNestingItems = imageCollections.SelectMany(e => e.Items).ToList();
                    imageCollectionNestingItemEntityManager.Insert(imageCollectionNestingItems);
                }

            }
            else if (assets is List<OriginalImageSource> originalImages)
            {
                var manager = DBContainer.GetManager<MediaDBEntityManager<OriginalImageSource>>(session);
                manager.Insert(originalImages);
            }
            else if (assets is List<PreviewImageSource> previewImages)
            {
                var manager = DBContainer.GetManager<MediaDBEntityManager<PreviewImageSource>>(session);
                manager.Insert(previewImages);
            }
            else if (assets is List<DataFileSource> dataFileSources)
            {
                var manager = DBContainer.GetManager<MediaDBEntityManager<DataFileSource>>(session);
                manager.Insert(dataFileSources);
            }

        }

        /// <summary>
        /// Returns every entity touched by the update. Flowcharts, subflows and elements go through
        /// their own unit of work, which may return several related objects each. Types not found
        /// in TypesEnumDictionary produce an empty list and no update.
        /// </summary>
        public static List<object> ImportUpdateAssets<T>(List<T> assetsToUpdate, IDBWorkContext context) where T : BaseAsset, new()
        {
            var type = typeof(T);
            var updateList = new List<object>();
            if (ImportExportHelper.TypesEnumDictionary.ContainsKey(type))
            {
                if (assetsToUpdate is List<Flowchart> flowcharts)
                {
                    foreach (var flowchart in flowcharts)
                    {
                        updateList.AddRange(FlowchartUnitOfWork.Update(flowchart, context));
                    }
                }
                else if (assetsToUpdate is List<SubFlowInfo> subFlows)
                {
                    foreach (var subFlow in subFlows)
                    {
                        updateList.AddRange(SubFlowUnitOfWork.Update(context, subFlow));
                    }
                }
                else if (assetsToUpdate is List<DesktopElementInfo> desktopElements)
                {
                    foreach (var desktopElement in desktopElements)
                    {
                        updateList.AddRange(DesktopElementUnitOfWork.Update(context, desktopElement));
                    }
                }
                else if (assetsToUpdate is List<WebElementInfo> webElements)
                {
                    foreach (var webElement in webElements)
                    {
                        updateList.AddRange(WebElementUnitOfWork.Update(context, webElement));
                    }
                }
                else
                {
                    // Plain assets are updated one by one, and each one is returned as updated.
                    var manager = DBContainer.GetManager<IBaseEntityManager<T>>(context.DBSession);
                    foreach (var asset in assetsToUpdate)
                    {
                        manager.Update(asset);
                        updateList.Add(asset);
                    }


                }
            }
            return updateList;
        }
    }
}
