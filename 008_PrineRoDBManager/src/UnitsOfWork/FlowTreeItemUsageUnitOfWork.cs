#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;

using PrineRo.Common.Extensions;
using Calvanix.Models.Models.UsingConfirmation;

#endregion

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Usage queries for the flow tree. They find which assets are referenced by flows or subflows,
    /// which are unused, and which folders become empty once unused assets are deleted.
    /// </summary>
    public static class FlowTreeItemUsageUnitOfWork
    {
        /// <summary>
        ///     获取任务树中，使用到对应资产的资产信息， 为当前资产不再被使用
        ///     进入改方法前需要存在上下文：所有的历史入库操作已经提交
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="dirtyUsageIds"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public static FlowItemUsage GetFlowTreeUnusedItems(Guid itemId, List<Guid> dirtyUsageIds, IDBSession session)
        {
            var flowTreeManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
            var enity = flowTreeManager.Get(itemId);
            // Only folders, subflows and flows have descendants. Any other item is looked up
            // alone.
            var hierarchyItems = enity.Type == EnumAssetHierarchyType.Folder || enity.Type == EnumAssetHierarchyType.Subflow ||
                                 enity.Type == EnumAssetHierarchyType.WindowsFlow
                                     ? flowTreeManager.GetItemAndHisDescendants(enity.Id).ToList()
                                     : new List<FlowTreeHierarchyItem> { flowTreeManager.Get(enity.Id) };

            // Containers are filtered out because GetUsed has no case for them and returns an
            // empty list, so they would always count as unused.
            hierarchyItems = hierarchyItems.Where(it => it.Type != EnumAssetHierarchyType.WindowsFlow &&
                                                        it.Type != EnumAssetHierarchyType.Folder &&
                                                        it.Type != EnumAssetHierarchyType.Subflow).ToList();
            var result = GetAllUnused(session, hierarchyItems);

            var list = new FlowItemUsage();

            foreach (var it in result)
            {
                if (!dirtyUsageIds.Contains(it.MetadataId))
                {
                    list.Add(new FlowItemDependency { TreeItemId = it.Id, TreeItemTitle = it.Title, Type = it.Type });
                }
            }

            return list;
        }

        /// <summary>
        /// Deletes the unused assets under enity, together with every folder that ends up empty
        /// once they are gone. It returns the deleted items and the sort-order updates for the
        /// siblings that remain.
        /// </summary>
        public static NotificationModel<FlowTreeHierarchyItem> DeleteUnusedAssets(FlowTreeHierarchyItem enity,
                                                                                  List<Guid> dirtyUsageIds,
                                                                                  IDBWorkContext context)
        {
            var session = context.DBSession;
            var flowTreeManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
            var hierarchyItems = enity.Type == EnumAssetHierarchyType.Folder || enity.Type == EnumAssetHierarchyType.Subflow ||
                                 enity.Type == EnumAssetHierarchyType.WindowsFlow
                                     ? flowTreeManager.GetItemAndHisDescendants(enity.Id).ToList()
                                     : new List<FlowTreeHierarchyItem> { flowTreeManager.Get(enity.Id) };

            var assetItems = hierarchyItems.Where(it => it.Type != EnumAssetHierarchyType.WindowsFlow &&
                                                        it.Type != EnumAssetHierarchyType.Folder &&
                                                        it.Type != EnumAssetHierarchyType.Subflow).ToList();
            var result = GetAllUnused(session, assetItems);

            // Removal matches by reference equality unless the item type overrides Equals.
            // GetAllUnused returns the same instances as hierarchyItems, so what is left
            // afterwards is exactly the items that stay.
            foreach (var item in result)
            {
                // remove deleted items from flowTreeItems
                if (!dirtyUsageIds.Contains(item.MetadataId))
                {
                    hierarchyItems.Remove(item);
                }
            }

            //remove empty folders
            var emptyFolders = GetEmptyFolders(hierarchyItems);
            var ids = emptyFolders.Select(e => e.Id).ToList();
            // An asset or folder whose parent folder is itself being deleted is dropped from the
            // list, so only the topmost empty folder is passed to the delete call. ParentId.Value
            // throws if an unused asset has no parent. Items whose MetadataId is in dirtyUsageIds
            // are kept, even though they were found unused.
            result = result.Where(e => !ids.Contains(e.ParentId.Value) && !dirtyUsageIds.Contains(e.MetadataId)).ToList();
            emptyFolders = emptyFolders.Where(e => !ids.Contains(e.ParentId.Value))
                                       .ToList();
            // Assets come before folders in the list passed to the delete call.
            return DeleteHierarchyItem(result.Concat(emptyFolders).ToList(), context);
        }

        private static List<FlowTreeHierarchyItem> GetEmptyFolders(IEnumerable<FlowTreeHierarchyItem> remainingHierarchyItems)
        {
            // This maps each parent id to its remaining children. The lists are changed as the
            // loop climbs, and entries are removed once a parent is found empty.
            var hierarchyDic = remainingHierarchyItems.Where(it => it.ParentId.HasValue)
                                                      .GroupBy(it => it.ParentId.Value)
                                                      .ToDictionary(e => e.Key, e => e.ToList());
            var folders = remainingHierarchyItems.Where(e => e.ParentId.HasValue)
                                                 .Where(e => e.Type == EnumAssetHierarchyType.Folder)
                                                 .ToList();
            var result = new List<FlowTreeHierarchyItem>();

            // ParentId is nullable, so root items add a null entry. That is harmless, because
            // folder Ids are never null.
            var parenIds = remainingHierarchyItems.Select(e => e.ParentId)
                                                  .Distinct().ToList();

            // Folders that no remaining item names as its parent start out empty. The loop then
            // climbs toward the root one level per pass.
            var sub = folders.Where(e => !parenIds.Contains(e.Id)).ToList();

            while (sub.Any())
            {
                result.AddRange(sub);
                var groups = sub.GroupBy(e => e.GetParentId()).ToDictionary(e => e.Key, e => e.ToList());
                sub.Clear();
                foreach (var group in groups)
                {
                    if (hierarchyDic.ContainsKey(group.Key))
                    {
                        var children = hierarchyDic[group.Key];

                        // When the folders found in this pass are all the remaining children of
                        // the parent, the parent becomes empty too. It is queued for the next
                        // pass, but only if the parent is itself a folder in the remaining items.
                        if (group.Value.Count == children.Count)
                        {
                            //当前插入的子项与列表总任务树子孙子项数量相同，为空文件夹将被删除
                            hierarchyDic.Remove(group.Key);
                            var removeItem = folders.FirstOrDefault(e => e.Id == group.Key);
                            if (removeItem != null)
                            {
                                sub.Add(removeItem);
                            }
                        }
                        else
                        {
                            // When only some of the parent's children are empty folders, they are
                            // removed from its child list, so a later pass can still find the
                            // parent empty once the rest go. Children are matched by reference, so
                            // they must be the same instances as those in hierarchyDic.
                            group.Value.ForEach(e => children.Remove(e));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///     使用如资产
        /// </summary>
        /// <param name="session"></param>
        /// <param name="type"></param>
        /// <param name="assetIds"></param>
        /// <returns></returns>
        private static List<Guid> GetUsed(IDBSession session, EnumAssetHierarchyType type, List<Guid> assetIds)
        {
            switch (type)
            {
                case EnumAssetHierarchyType.Image:
                    return LValueUnitOfWork.GetLValueInfosByInfoId<LImageEntity>(session, assetIds)
                                           .Select(e => e.Value)
                                           .ToList();

                case EnumAssetHierarchyType.ImageCollection:
                    return LValueUnitOfWork.GetLValueInfosByInfoId<LImageCollectionEntity>(session, assetIds)
                                           .Select(e => e.Value)
                                           .ToList();

                case EnumAssetHierarchyType.WebElement:
                    return LValueUnitOfWork.GetLValueInfosByInfoId<LWebElementEntity>(session, assetIds)
                                           .Select(e => e.Value)
                                           .ToList();

                case EnumAssetHierarchyType.DesktopElement:
                    return LValueUnitOfWork.GetLValueInfosByInfoId<LDesktopElementEntity>(session, assetIds)
                                           .Select(e => e.Value)
                                           .ToList();

                case EnumAssetHierarchyType.File:
                    return LValueUnitOfWork.GetLValueInfosByInfoId<LFileEntity>(session, assetIds)
                                           .Select(e => e.Value)
                                           .ToList();

                default:
                    return Enumerable.Empty<Guid>().ToList();
            }
        }

        private static NotificationModel<FlowTreeHierarchyItem> DeleteHierarchyItem(List<FlowTreeHierarchyItem> assets, IDBWorkContext context)
        {
            var notificationModel = new NotificationModel<FlowTreeHierarchyItem>();

            var result = FlowTreeHierarchyItemUnitOfWork.Delete(assets, context, false);
            notificationModel.SortOrderUpdatedList.AddRange(result.SortOrderUpdatedList);
            notificationModel.DeletedHierarchyItems.AddRange(assets);
            // Items that were themselves deleted are dropped from the sort-order updates, so the
            // caller only re-sorts survivors.
            notificationModel.SortOrderUpdatedList = notificationModel.SortOrderUpdatedList.Where(it => notificationModel.DeletedHierarchyItems.All(e => e.Id != it.Item1))
                                                                      .ToList();

            return notificationModel;
        }


        /// <summary>
        ///     判断对应的流程树资产是否被使用
        /// </summary>
        /// <returns></returns>
        public static FlowItemUsage GetFlowTreeItemUsageInfo(FlowTreeHierarchyItem enity)
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                var flowTreeManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
                var flowchartManager = DBContainer.GetManager<IFlowchartEntityManager>(session);
                var list = new FlowItemUsage();

                var hierarchyItems = enity.Type == EnumAssetHierarchyType.Folder || enity.Type == EnumAssetHierarchyType.Subflow ||
                                     enity.Type == EnumAssetHierarchyType.WindowsFlow
                                         ? flowTreeManager.GetItemAndHisDescendants(enity.Id)
                                                          .Where(it => it.Type != EnumAssetHierarchyType.Folder).ToList()
                                         : new List<FlowTreeHierarchyItem> { flowTreeManager.Get(enity.Id) };

                var assetDic = hierarchyItems.GroupBy(e => e.Type)
                                             .ToDictionary(e => e.Key, e => e.Select(__ => __.MetadataId).ToList());

                // Each asset group is queried twice, once against flows and once against subflows,
                // so a user of either kind is reported.
                var flowToUsages = assetDic.SelectMany(e => GetUsage<FlowInfo>(flowchartManager, e.Key, e.Value)).ToList();

                var subflowToUsages = assetDic.SelectMany(e => GetUsage<SubFlowInfo>(flowchartManager, e.Key, e.Value)).ToList();

                list.AddRange(flowToUsages);
                list.AddRange(subflowToUsages);

                list.DependencyItemsCount = hierarchyItems.Count(it =>
                                                                     it.Type !=
                                                                     EnumAssetHierarchyType.WindowsFlow
                                                                     && it.Type !=
                                                                     EnumAssetHierarchyType.Folder
                                                                     && it.Type !=
                                                                     EnumAssetHierarchyType.Subflow);

                return list;
            });
        }

        private static List<FlowItemDependency> GetUsage<TFlowchartHandler>(IFlowchartEntityManager flowchartManager,
                                                                            EnumAssetHierarchyType type, List<Guid> itemIds)
            where TFlowchartHandler : IFlowchartHandler
        {
            switch (type)
            {
                case EnumAssetHierarchyType.Image:
                    return flowchartManager.GetFlowsWithLValueInfos<LImageEntity, TFlowchartHandler>(itemIds);
                case EnumAssetHierarchyType.WebElement:
                    return flowchartManager.GetFlowsWithLValueInfos<LWebElementEntity, TFlowchartHandler>(itemIds);
                case EnumAssetHierarchyType.DesktopElement:
                    return flowchartManager.GetFlowsWithLValueInfos<LDesktopElementEntity, TFlowchartHandler>(itemIds);
                case EnumAssetHierarchyType.File:
                    return flowchartManager.GetFlowsWithLValueInfos<LFileEntity, TFlowchartHandler>(itemIds);
                case EnumAssetHierarchyType.ImageCollection:
                    return flowchartManager.GetFlowsWithLValueInfos<LImageCollectionEntity, TFlowchartHandler>(itemIds);
                case EnumAssetHierarchyType.Subflow:
                    return flowchartManager.GetFlowsWithUsageSubflow<TFlowchartHandler>(itemIds);
                default:
                    return Enumerable.Empty<FlowItemDependency>().ToList();
            }
        }

        /// <summary>
        ///     根据任务树中使用的对应的资产树列表
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public static List<FlowTreeHierarchyItem> GetInfoTreeItems(List<FlowTreeHierarchyItem> entities)
        {
            return GetInfoTreeItems(entities, new HashSet<Guid>(entities.Where(e => e.Type == EnumAssetHierarchyType.Subflow)
                                                                        .Select(e => e.Id)));
        }

        private static List<FlowTreeHierarchyItem> GetInfoTreeItems(List<FlowTreeHierarchyItem> entities, HashSet<Guid> visitedSubflowIds)
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                var flowInfoManager = DBContainer.GetManager<IFlowInfoEntityManager>(session);
                var subflowManager = DBContainer.GetManager<ISubflowEntityEntityManager>(session);
                var flowchartManager = DBContainer.GetManager<IFlowchartEntityManager>(session);
                var flowIds = entities.Where(e => e.Type == EnumAssetHierarchyType.WindowsFlow)
                                      .Select(e => e.MetadataId);
                var subflowIds = entities.Where(e => e.Type == EnumAssetHierarchyType.Subflow)
                                         .Select(e => e.MetadataId);

                // Get may return null, and then GetUsage receives null for that id list.
                var flowChartIds = flowInfoManager.Get(flowIds.ToList())?.Select(e => e.FlowchartId)
                                                  .ToList();

                var subflowFlowchartIds = subflowManager.Get(subflowIds.ToList())?.Select(e => e.FlowchartId)
                                                .ToList();

                var flowInfoTreeItems = GetUsage<FlowInfo>(flowchartManager, flowChartIds);
                var subflowInfoTreeItems = GetUsage<SubFlowInfo>(flowchartManager, subflowFlowchartIds);

                var infoTreeItems = flowInfoTreeItems.Concat(subflowInfoTreeItems).ToList();

                var subflows = infoTreeItems.Where(e => e.Type == EnumAssetHierarchyType.Subflow).ToList()
                                             .DistinctBy(e => e.Id)
                                             .Where(e => visitedSubflowIds.Add(e.Id)).ToList();

                if (subflows.NotIsNullOrEmpty())
                {
                    var nestedInfoTreeItems = GetInfoTreeItems(subflows, visitedSubflowIds);
                    infoTreeItems = infoTreeItems.Concat(nestedInfoTreeItems).ToList();
                }

                // Items reached through more than one path are deduplicated by Id.
                return infoTreeItems.DistinctBy(e => e.Id).ToList();
            });
        }

        /// <summary>
        /// Reports, for each asset used by the given flows or subflows, one row for each flow or
        /// subflow using it. Used assets with no recorded user get a row with only the asset
        /// fields.
        /// </summary>
        public static FlowItemUsage GetInfoTreeItemUsageInfo(IEnumerable<FlowTreeHierarchyItem> entities)
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                var assetIdUsedByIdMap = new Dictionary<Guid, Dictionary<Guid, (EnumAssetHierarchyType, string)>>(); //infoTreeId, <flowId, flowTitle>
                var assetHierarchyById = new Dictionary<Guid, FlowTreeHierarchyItem>();
                foreach (var flowOrSubFlowTreeHierarchyItem in entities)
                {
                    GetAssetsRecursive(assetIdUsedByIdMap, assetHierarchyById, flowOrSubFlowTreeHierarchyItem, session);
                }

                var list = new FlowItemUsage();

                foreach (var infoTreeHierarchyItem in assetHierarchyById)
                {
                    if (assetIdUsedByIdMap.TryGetValue(infoTreeHierarchyItem.Key, out var flowAndTitleMap))
                    {
                        foreach (var keyValuePair in flowAndTitleMap)
                        {
                            list.Add(new FlowItemDependency
                            {
                                TreeItemTitle = infoTreeHierarchyItem.Value.Title,
                                TreeItemId = infoTreeHierarchyItem.Value.Id,
                                Type = infoTreeHierarchyItem.Value.Type,
                                UserTreeItemTitle = keyValuePair.Value.Item2,
                                UserTreeItemId = keyValuePair.Key,
                                UserType = keyValuePair.Value.Item1
                            });
                        }
                    }
                    else
                    {
                        list.Add(new FlowItemDependency
                        {
                            TreeItemTitle = infoTreeHierarchyItem.Value.Title,
                            TreeItemId = infoTreeHierarchyItem.Value.Id,
                            Type = infoTreeHierarchyItem.Value.Type
                        });
                    }
                }

                return list;
            });
        }

        private static void GetAssetsRecursive(Dictionary<Guid, Dictionary<Guid, (EnumAssetHierarchyType, string)>> assetIdUsedByIdMap,
                                               Dictionary<Guid, FlowTreeHierarchyItem> assetHierarchyById, FlowTreeHierarchyItem flowOrSubFlowTreeHierarchyItem,
                                               IMainDBSession session)
        {
            List<FlowTreeHierarchyItem> infoTreeHierarchyItems = null;

            if (flowOrSubFlowTreeHierarchyItem.Type == EnumAssetHierarchyType.WindowsFlow)
            {
                infoTreeHierarchyItems = GetUsage<FlowInfo>(flowOrSubFlowTreeHierarchyItem.MetadataId, session);
            }

            if (flowOrSubFlowTreeHierarchyItem.Type == EnumAssetHierarchyType.Subflow)
            {
                infoTreeHierarchyItems = GetUsage<SubFlowInfo>(flowOrSubFlowTreeHierarchyItem.MetadataId, session);
            }

            if (infoTreeHierarchyItems.NotIsNullOrEmpty())
            {
                foreach (var infoTreeHierarchyItem in infoTreeHierarchyItems)
                {
                    // A subflow is expanded only the first time it is seen. That stops infinite
                    // recursion on cyclic subflow references, and each subflow's assets are walked
                    // once. A flow or subflow reached more than once is stored once.
                    if (assetIdUsedByIdMap.TryGetValue(infoTreeHierarchyItem.Id, out var flowAndTitleMap))
                    {
                        flowAndTitleMap.TryAdd(flowOrSubFlowTreeHierarchyItem.Id, (flowOrSubFlowTreeHierarchyItem.Type, flowOrSubFlowTreeHierarchyItem.Title));
                    }
                    else
                    {
                        assetIdUsedByIdMap.Add(infoTreeHierarchyItem.Id, new Dictionary<Guid, (EnumAssetHierarchyType, string)>
                        {
                            { flowOrSubFlowTreeHierarchyItem.Id, (flowOrSubFlowTreeHierarchyItem.Type, flowOrSubFlowTreeHierarchyItem.Title) }
                        });

                        if (infoTreeHierarchyItem.Type == EnumAssetHierarchyType.Subflow)
                        {
                            GetAssetsRecursive(assetIdUsedByIdMap, assetHierarchyById, infoTreeHierarchyItem, session);
                        }
                    }

                    assetHierarchyById.TryAdd(infoTreeHierarchyItem.Id, infoTreeHierarchyItem);
                }
            }
        }

        /// <summary>
        /// Resolves a flow or subflow info id to its flowchart. It returns an empty list when the
        /// entity or its FlowchartId is missing.
        /// </summary>
        private static List<FlowTreeHierarchyItem> GetUsage<TFlowchartHandler>(Guid infoId, IMainDBSession session)
            where TFlowchartHandler : IFlowchartHandler, IBaseAsset, new()
        {
            var entityManager = DBContainer.GetManager<IBaseEntityManager<TFlowchartHandler>>(session);
            var flowchartManager = DBContainer.GetManager<IFlowchartEntityManager>(session);
            var entity = entityManager.Get(infoId);

            var flowchartId = entity?.FlowchartId;

            return flowchartId != null
                       ? GetUsage<TFlowchartHandler>(flowchartManager, new List<Guid> { flowchartId.Value })
                       : new List<FlowTreeHierarchyItem>();
        }


        /// <summary>
        ///     根据流程框架ID集合与Handler类型获取资产树集合
        /// </summary>
        /// <param name="flowchartManager"></param>
        /// <param name="flowchartsIds"></param>
        /// <returns></returns>
        private static List<FlowTreeHierarchyItem> GetUsage<TFlowchartHandler>(IFlowchartEntityManager flowchartManager, List<Guid> flowchartsIds)
            where TFlowchartHandler : IFlowchartHandler
        {
            var assetHierarhies = new List<FlowTreeHierarchyItem>();

            void Add(List<FlowTreeHierarchyItem> items)
            {
                if (items.NotIsNullOrEmpty())
                {
                    assetHierarhies.AddRange(items);
                }
            }

            Add(flowchartManager.GetInfoHierarchiesByFlowchartIdAndType<LDesktopElementEntity, TFlowchartHandler>(flowchartsIds));
            Add(flowchartManager.GetInfoHierarchiesByFlowchartIdAndType<LWebElementEntity, TFlowchartHandler>(flowchartsIds));
            Add(flowchartManager.GetInfoHierarchiesByFlowchartIdAndType<LImageEntity, TFlowchartHandler>(flowchartsIds));
            Add(flowchartManager.GetInfoHierarchiesByFlowchartIdAndType<LImageCollectionEntity, TFlowchartHandler>(flowchartsIds));
            Add(flowchartManager.GetInfoHierarchiesByFlowchartIdAndType<LFileEntity, TFlowchartHandler>(flowchartsIds));
            Add(flowchartManager.GetSubflowHierarchyByFlowchartIds<TFlowchartHandler>(flowchartsIds));

            return assetHierarhies;
        }

        //从hierarchyItems,筛掉未被使用的资产，返回未被使用的资产
        private static List<FlowTreeHierarchyItem> GetAllUnused(IDBSession session, IEnumerable<FlowTreeHierarchyItem> hierarchyItems)
        {
            var hierarchyItemsDic = hierarchyItems.GroupBy(e => e.Type)
                                                  .ToDictionary(e => e.Key, e => e.ToList());
            var list = new List<FlowTreeHierarchyItem>();

            foreach (var pair in hierarchyItemsDic)
            {
                var used = GetUsed(session, pair.Key, pair.Value.Select(e => e.MetadataId).ToList());
                list.AddRange(pair.Value.Where(e => !used.Contains(e.MetadataId)));
            }

            return list;
        }


        //item以及所有子（孙）项
        public static (FlowTreeHierarchyItem data, List<FlowTreeHierarchyItem> descendants)
            GetItemAndAllItsDescendents(Guid itemId, IDBSession session)
        {
            var flowTreeManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);

            var itemModel = flowTreeManager.Get(itemId);

            if (itemModel == null)
            {
                throw new ControllerDbException(ControllerErrorCode.EntityNotExist);
            }

            var hierarchyItems = itemModel.Type == EnumAssetHierarchyType.Folder || itemModel.Type == EnumAssetHierarchyType.Subflow ||
                                 itemModel.Type == EnumAssetHierarchyType.WindowsFlow
                                     ? flowTreeManager.GetItemAndHisDescendants(itemModel.Id).ToList()
                                     : new List<FlowTreeHierarchyItem> { itemModel };

            return (itemModel, hierarchyItems);
        }


        public static List<FlowTreeHierarchyItem> GetItemAndAllItsAncestorsUpToRoot(Guid itemId, IDBSession session)
        {
            var flowTreeManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);

            var result = flowTreeManager.GetItemAndHisAncestorsUpToRoot(itemId);

            return result;
        }
    }
}
