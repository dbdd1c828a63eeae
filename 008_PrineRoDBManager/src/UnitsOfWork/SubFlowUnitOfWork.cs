using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.Common;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.DB.Manager.UnitsOfWork.Helpers;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using Calvanix.Common.Constants;
using Force.DeepCloner;
using PrineRo.Common.Extensions;
using Calvanix.Common.Helpers;
using Calvanix.Models.BusinessModels.FlowchartBuilder.Convertors;
using Calvanix.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties.Keys;


namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class SubFlowUnitOfWork
    {
        #region Insert
        public static List<object> Insert(
            IDBWorkContext context,
            SubFlowInfo subFlowInfo,
            FlowTreeHierarchyItem hierarchyItem,
            Flowchart flowchart
        )
        {
            IBaseEntityManager<HierarchyItemMetadata> metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);

            IFlowTreeHierarchyEntityManager hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);

            ISortEntityManager <FlowTreeHierarchyItemSortOrder> sortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);
            // The sort order is computed before the title is made unique and before the insert, so
            // the new item is placed after the current last sibling.
            FlowTreeHierarchyItemSortOrder sortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy(hierarchyItem, hierarchyManager.GetByParentId);

            if(hierarchyItem.ParentId != null)
            {
                List<FlowTreeHierarchyItem> siblings = hierarchyManager.GetByParentId(hierarchyItem.ParentId.Value);
                // On a title clash with a sibling, a different name is chosen; the comparison
                // ignores case, so "Flow" and "flow" clash.
                if(AssetNameHelper.CheckTitleExists(siblings, hierarchyItem.Title))
                    hierarchyItem.Title = NameHelper.GetOriginalName(name => siblings.Any(e => name.Equals(e.Title, StringComparison.OrdinalIgnoreCase)), hierarchyItem.Title);
            }

            HierarchyItemMetadata metadata = new HierarchyItemMetadata
            {
                Id = subFlowInfo.Id,
                Type = hierarchyItem.Type,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };

            // The sub-flow takes the title after the rename so that metadata, hierarchy item and
            // sub-flow record stay the same.
            subFlowInfo.Title = hierarchyItem.Title;
            hierarchyItem.IsReferenced = false;
            hierarchyItem.MetadataId = metadata.Id;
            hierarchyItem.PreviousSiblingId = sortOrder.PreviousSiblingId;
            subFlowInfo.FlowchartId = flowchart.Id;

            // The metadata and flowchart are inserted before the sub-flow and hierarchy rows that
            // refer to them.
            metadataManager.Insert(metadata);
            FlowchartUnitOfWork.Insert(flowchart, context);
            InsertSubFlow(context, subFlowInfo);
            hierarchyManager.Insert(hierarchyItem);
            FlowTreeHierarchyItemSortOrder item = sortOrderManager.InsertAndMoveNext(sortOrder, hierarchyItem, hierarchyManager.GetByParentId);
            context.GenerateLogItem(AuditEventType.SubflowCreated, subFlowInfo.Id);

            FlowTreeHierarchyItem subflow = item == null ? null : hierarchyManager.Get(item.Id);

            // The neighbour whose sort order moved comes first, when there is one; the overload at
            // the Insert region relies on it being the only other hierarchy item in the list.
            List<object> result = new List<object>();
            if(subflow != null)
                result.Add(subflow);
            result.Add(subFlowInfo);
            result.Add(hierarchyItem);
            return result;
        }
        #endregion Insert


        #region MoveUsedItemsForCopy
        /// <summary>
        /// Returns (null, null, null) when the copied flowchart uses no assets, or none of them
        /// sits under the sub-flow's parent folder; callers must treat all three parts as absent
        /// together. Otherwise returns the re-inserted items, the ids of the deleted originals and
        /// the sort-order changes produced by that delete.
        /// </summary>
        public static (FlowTreeHierarchyItem[] Hierarchy, List<Guid> RemovedIds, List<(Guid Id, Guid? PreviousSiblingId)> SortOrderUpdatedList) MoveUsedItems(
            IDBWorkContext context,
            FlowTreeHierarchyItem subFlow,
            Flowchart flowchart
        )
        {
            IFlowTreeHierarchyEntityManager hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            ISortEntityManager<FlowTreeHierarchyItemSortOrder> sortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);

            // Used assets come from two sources: LInfo flow-property values (metadata ids) and the
            // template ids of placed Subflow blocks. Both lists are de-duplicated on their own,
            // but an id in both appears twice after AddRange.
            List<Guid> usedItemIds = flowchart.FlowProperties?.Select(e => e.Value).OfType<LInfoValueEntity>().Select(e => e.Value).Distinct().ToList() ?? new List<Guid>();
            var recordIds = flowchart.BuildingBlocks.Where(e => e.Type == BuildingBlockEnum.Subflow && e.TemplateId != null).Select(e => e.TemplateId.Value).Distinct().ToList();
            usedItemIds.AddRange(recordIds);

            if(usedItemIds == null || !usedItemIds.Any())
                return (null, null, null);

            // Assumes the sub-flow has a parent; ParentId.Value throws for a root-level item. The
            // parent itself is removed from the list so only its descendants are considered.
            List<FlowTreeHierarchyItem> branchWithRoot = hierarchyManager.GetItemAndHisDescendants(subFlow.ParentId.Value);
            FlowTreeHierarchyItem branchRoot = branchWithRoot.FirstOrDefault(e => e.Id == subFlow.ParentId);
            branchWithRoot.Remove(branchRoot);

            List<FlowTreeHierarchyItem> usedHierarchyItems = hierarchyManager.GetByMetadataIds(usedItemIds);

            // Stops early unless at least one descendant of the parent folder carries metadata the
            // copied flowchart refers to.
            if(usedHierarchyItems == null || !usedHierarchyItems.Any() || (branchWithRoot.Select(e => e.MetadataId).All(e => !usedItemIds.Contains(e))))
                return (null, null, null);

            // Groups descendants by parent id and sorts each group so sibling lists follow
            // PreviousSiblingId order; ReassignHierrchyIds later chains siblings in exactly this
            // list order.
            Dictionary<Guid, List<FlowTreeHierarchyItem>> branch = branchWithRoot.
                GroupBy(e => e.GetParentId()).
                ToDictionary(e => e.Key, e => e.ToList());
            branch.Select(e => e.Value).ForEach(e => SortOrderHelper.Sort(e));
            // Keeps only used items whose parent is a folder inside the branch; used items
            // elsewhere in the tree are never moved.
            usedHierarchyItems = usedHierarchyItems.Where(e => branch.ContainsKey(e.ParentId.Value)).ToList();

            List<Guid> toExclude = CleanBranch(usedHierarchyItems, branchWithRoot, branchRoot?.Id);
            // After CleanBranch, toExclude holds the ids to move: the used items, their ancestor
            // folders and the contents of used folders, minus sibling folders of the sub-flow that
            // hold nothing used.
            usedHierarchyItems = usedHierarchyItems.Where(e => toExclude.Contains(e.Id)).ToList();
            Dictionary<Guid, List<FlowTreeHierarchyItem>> usedItems = branch.Where(e => toExclude.Contains(e.Key)).ToDictionary(e => e.Key, e => e.Value.Where(_ => toExclude.Contains(_.Id)).ToList());

            // Deleting the originals before re-inserting copies: the copies get new ids in
            // ReassignHierrchyIds, so both sets would otherwise exist side by side.
            List<FlowTreeHierarchyItem> toRemoveHierarchItems = GetToRemove(branchWithRoot, usedHierarchyItems, branch);
            List<(Guid Id, Guid? PreviousSiblingId)> sortOrderList = FlowTreeHierarchyItemUnitOfWork.Delete(toRemoveHierarchItems, context, true).SortOrderUpdatedList;

            List<Guid> removedIds = toRemoveHierarchItems.Select(e => e.Id).ToList();

            // Re-parents the moved subtree under the sub-flow item and gives every node a fresh
            // id; the items in usedItems are changed in place, so result holds the new ids.
            ReassignHierrchyIds(subFlow.ParentId.Value, subFlow.Id, usedItems);
            List<FlowTreeHierarchyItem> result = usedItems.SelectMany(e => e.Value).ToList();
            hierarchyManager.Insert(result);
            // Sort-order rows mirror the PreviousSiblingId chain just built, so each sibling list
            // starts with a null predecessor.
            List<FlowTreeHierarchyItemSortOrder> insertedSortOrders = result.Select(e => new FlowTreeHierarchyItemSortOrder 
            { 
                Id = e.Id,
                PreviousSiblingId = e.PreviousSiblingId
            }).ToList();
            sortOrderManager.Insert(insertedSortOrders);

            return (result.ToArray(), removedIds, sortOrderList);
        }

        /// <summary>
        /// Rolls removal up the tree: when every child of a folder is already removed, the folder
        /// replaces its children in the list, and the check repeats for that folder's parent. For
        /// example, if folder F holds only A and B and both are used, F is removed instead of A and
        /// B.
        /// </summary>
        private static List<FlowTreeHierarchyItem> GetToRemove(List<FlowTreeHierarchyItem> allItems, List<FlowTreeHierarchyItem> usedItems, Dictionary<Guid, List<FlowTreeHierarchyItem>> branch)
        {
            List<FlowTreeHierarchyItem> toRemove = usedItems.ToList();
            List<Guid> parents = usedItems.Select(e => e.ParentId.Value).ToList();
            while (parents.Any())
            {
                List<Guid> parentstoRemove = new List<Guid>();

                foreach (Guid parentId in parents)
                {
                    if (branch.TryGetValue(parentId, out List<FlowTreeHierarchyItem> parentBranch))
                    {
                        // A folder with no recorded children never counts as emptied, so the walk
                        // stops there.
                        if (parentBranch != null && parentBranch.Any() && parentBranch.All(_ => toRemove.Any(__ => __.Id == _.Id)))
                            parentstoRemove.Add(parentId);
                    }
                }

                if (!parentstoRemove.Any())
                    break;

                FlowTreeHierarchyItem[] currentRemove = allItems.Where(e => parentstoRemove.Contains(e.Id)).ToArray();
                
                if (currentRemove.Any())
                {
                    List<FlowTreeHierarchyItem> dups = toRemove.Where(e => parentstoRemove.Contains(e.ParentId.Value)).ToList();
                    toRemove.RemoveRange(dups);
                    toRemove.AddRange(currentRemove);
                }

                // Folders missing from allItems end the loop, since currentRemove is then empty.
                parents = currentRemove.Select(e => e.ParentId.Value).ToList();
            }

            List<Guid> ids = toRemove.Select(e => e.Id).ToList();
            // Drops items whose parent is also removed, because deleting the parent already covers
            // them, and keeps one entry per id.
            return toRemove.Where(e => !ids.Contains(e.ParentId.Value)).GroupBy(e => e.Id).Select(e => e.ToArray()[0]).ToList();
        }

        /// <summary>
        /// Recursive depth-first walk: the old id must be saved before it is replaced, because the
        /// children are still keyed by the old id in branch.
        /// </summary>
        private static void ReassignHierrchyIds(
            Guid oldParentIdValue,
            Guid newParentId,
            Dictionary<Guid, List<FlowTreeHierarchyItem>> branch
        )
        {
            if (branch.TryGetValue(oldParentIdValue, out List<FlowTreeHierarchyItem> items)) 
            {
                Guid? previousSibling = null;
                foreach (FlowTreeHierarchyItem item in items)
                {
                    item.ParentId = newParentId;
                    item.PreviousSiblingId = previousSibling;

                    Guid id = item.Id;
                    item.Id = Guid.NewGuid();
                    previousSibling = item.Id;

                    ReassignHierrchyIds(id, item.Id, branch);
                }
            }
        }

        /// <summary>
        /// Returns used items, their ancestors and every descendant of used folders, minus
        /// top-level sibling folders (and all below them) that are not used themselves. An ancestor
        /// that is also below an excluded folder is removed as well by the final Except.
        /// </summary>
        private static List<Guid> CleanBranch(List<FlowTreeHierarchyItem> usedHierarchyItems, List<FlowTreeHierarchyItem> descendedItems, Guid? branchRootId)
        {
            List<Guid> toMove = usedHierarchyItems.Select(e => e.Id).ToList();
            List<FlowTreeHierarchyItem> toCompare = descendedItems.Where(e => e.Type == EnumAssetHierarchyType.Folder && e.ParentId == branchRootId && !toMove.Contains(e.Id)).ToList();
            List<Guid> toExclude = new List<Guid>();
            while (toCompare.Any())
            {
                List<Guid> excludeIds = toCompare.Select(e => e.Id).ToList();
                toExclude.AddRange(excludeIds);
                toCompare = descendedItems.Where(e => excludeIds.Contains(e.ParentId.Value)).ToList();
            }


            List<Guid> parents = usedHierarchyItems.Select(e => e.ParentId.Value).ToList();
            while (parents.Any())
            {
                // Ancestor ids are added level by level until the walk leaves the branch, so the
                // branch parent itself may be included; it has no entry of its own in the lookup.
                toMove.AddRange(parents);
                parents = descendedItems.Where(e => parents.Contains(e.Id)).Select(e => e.ParentId.Value).ToList();
            }

            List<Guid> folders = usedHierarchyItems.Where(e => e.Type == EnumAssetHierarchyType.Folder).Select(e => e.Id).ToList();
            while (folders.Any())
            {
                folders = descendedItems.Where(e => folders.Contains(e.ParentId.Value)).Select(e => e.Id).ToList();
                toMove.AddRange(folders);
            }

            return toMove.Except(toExclude).ToList();
        }
        #endregion MoveUsedItems


        #region Copy
        /// <summary>
        /// The BuildingBlockInfo shares the sub-flow's id and has no FlowchartId; this template
        /// block is what instance blocks point to through TemplateId.
        /// </summary>
        private static void InsertSubFlow(IDBWorkContext context, SubFlowInfo subFlowInfo)
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Flowchart, subFlowInfo.FlowchartId);
            IBaseEntityManager<SubFlowInfo> subFlowManager = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(context.DBSession);
            subFlowManager.Insert(subFlowInfo);

            IBaseEntityManager<BuildingBlockInfo> blockManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(context.DBSession);
            BuildingBlockInfo block = new BuildingBlockInfo
            {
                Id = subFlowInfo.Id,
                FlowchartId = null,
                Title = subFlowInfo.Title,
                Type = BuildingBlockEnum.Subflow
            };
            blockManager.Insert(block);

            FlowPropertyUnitOfWork.Insert(context.DBSession, subFlowInfo.FlowProperties);
        }

        public static void InsertSubFlowsData(IDBWorkContext context, List<SubFlowInfo> subFlowInfos)
        {
            InsertSubFlows(context.DBSession, subFlowInfos);

            // One audit entry per sub-flow; an empty list adds no log entries.
            subFlowInfos.ForEach(it => context.GenerateLogItem(AuditEventType.SubflowCreated, it.Id));

            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Template, subFlowInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Flowchart, subFlowInfos.Select(e => e.FlowchartId).ToList());
        }

        public static void InsertSubFlows(IDBSession session, List<SubFlowInfo> subFlowInfos)
        {
            IBaseEntityManager<SubFlowInfo> subFlowManager = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(session);
            IBaseEntityManager<BuildingBlockInfo> blockManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(session);

            subFlowManager.Insert(subFlowInfos);

            List<BuildingBlockInfo> blocks = subFlowInfos.Select(e => new BuildingBlockInfo
            {
                Id = e.Id,
                FlowchartId = null,
                Title = e.Title,
                Type = BuildingBlockEnum.Subflow
            }).ToList();
            blockManager.Insert(blocks);

            // Sub-flows with null FlowProperties are skipped instead of failing in SelectMany.
            List<FlowPropertyInfo> properties = subFlowInfos.Where(e => e.FlowProperties != null).SelectMany(e => e.FlowProperties).ToList();
            FlowPropertyUnitOfWork.Insert(session, properties);
        }
        #endregion Copy

        #region Insert

        public static NotificationModel<FlowTreeHierarchyItem> Insert(FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context)
        {
            var subFlowInfo = new SubFlowInfo
            {
                DateModify = hierarchyItem.DateModify,
                DateCreation = hierarchyItem.DateCreation,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description,
                FlowchartId = Guid.NewGuid()
            };
            // Every new sub-flow starts with one signal-output property owned by the sub-flow id.
            subFlowInfo.FlowProperties = new List<FlowPropertyInfo>
            {
                new FlowPropertyInfo
                {
                    Key = SignalFlowPropertyKeys.Header.Key,
                    ParentBuildingBlockId = subFlowInfo.Id,
                    Title = subFlowInfo.Title,
                    Type = FlowPropertyEnum.SubFlowSignalOutput
                }
            };
            // Picks the sort-order neighbour returned by the inner Insert, meaning any hierarchy
            // item other than the one just inserted; it is null when no neighbour's sort order
            // changed.
            FlowTreeHierarchyItem item = Insert(subFlowInfo, hierarchyItem, context).FirstOrDefault(it => it is FlowTreeHierarchyItem ti && ti.Id != hierarchyItem.Id) as FlowTreeHierarchyItem;
            return new NotificationModel<FlowTreeHierarchyItem>
            {
                SortOrderUpdatedList = item is null ? null : new List<(Guid Id, Guid? PreviousSiblingId)>
                {
                    (item.Id,item.PreviousSiblingId)
                }
            };
        }

        public static List<object> Insert(SubFlowInfo subFlowInfo, FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context)
        {
            Flowchart flowchart = FlowchartEntityHelper.Convert(new FlowchartM
            {
                Id = subFlowInfo.FlowchartId
            });
            // A new sub-flow canvas is 10000 by 10000, positioned at -4500 on both axes.
            flowchart.Hight = 10000;
            flowchart.Width = 10000;
            flowchart.XPosition = -4500;
            flowchart.YPosition = -4500;
            flowchart.Type = FlowchartType.Subflow;
            return Insert(context, subFlowInfo, hierarchyItem, flowchart);
        }
        #endregion Insert

        #region Get
        public static IEnumerable<T> Get<T>() where T : IBaseAsset, new()
        {
            return GetInternal<T>();
        }

        public static IEnumerable<T> Get<T>(List<Guid> ids) where T : IBaseAsset, new()
        {
            return GetInternal<T>(ids);
        }

        public static T Get<T>(Guid id) where T : IBaseAsset, new()
        {
            return Get<T>(new List<Guid> { id }).FirstOrDefault();
        }
        #endregion Get

        #region Restore

        public static List<object> Restore(IDBWorkContext context, SubFlowInfo info)
        {
            // The template block may not exist for a restored sub-flow; it is recreated before the
            // update spreads property changes.
            UpdatetemplateSubFlowBlock(context.DBSession, info);
            return Update(context, info);
        }

        private static void UpdatetemplateSubFlowBlock(IDBSession session, SubFlowInfo subFlowInfo)
        {
            IBaseEntityManager<BuildingBlockInfo> blockManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(session);

            var templatedBlock = blockManager.Get(subFlowInfo.Id);
            if(templatedBlock != null)
            {
                templatedBlock.Title = subFlowInfo.Title;
                blockManager.Update(templatedBlock);
                return;
            }

            BuildingBlockInfo block = new BuildingBlockInfo
            {
                Id = subFlowInfo.Id,
                FlowchartId = null,
                Title = subFlowInfo.Title,
                Type = BuildingBlockEnum.Subflow
            };
            blockManager.Insert(block);
        }
        #endregion Restore

        #region AddFlowProprty

        public static (SubFlowInfo subFlow, BuildingBlockInfo flowPropertyOwner, FlowPropertyInfo flowProperty) AddFlowProperty(IDBWorkContext context, FlowPropertyInfo flowProperty)
        {
            Guid subflowId = flowProperty.ParentBuildingBlockId;
            SubFlowInfo subFlowInfo = GetSubflowInfoById(context.DBSession, subflowId);
            context.GenerateLogItem(AuditEventType.SubflowFlowpropertyNameUpdated, subflowId);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Template, subflowId);
            // The sort order is set before instance copies are made, so every instance gets the
            // same position.
            flowProperty.SortOrder = AddSubflowFlowPropertyHelper.GetFlowPropertySortOrder(context.DBSession, flowProperty, subflowId);
            OnAddTemplateFlowProperty(context.DBSession, subflowId, (new FlowPropertyInfo[] { flowProperty }).ToList());
            (var block, var property) = AddSubflowFlowPropertyHelper.CreateBlockForFlowProperty(context.DBSession, subFlowInfo.FlowchartId, flowProperty);

            subFlowInfo = GetWithProperty(new List<Guid> { subflowId }, context.DBSession).FirstOrDefault();
            return (subFlowInfo, block, property);
        }

        private static SubFlowInfo GetSubflowInfoById(IDBSession session, Guid subflowId)
        {
            SubFlowInfo subflowInfo = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(session).Get(subflowId); //getting subflow

            // Throws when the sub-flow has been deleted meanwhile, which stops concurrent edits to
            // a removed template. A missing row makes this line throw a NullReferenceException
            // instead.
            if(subflowInfo.IsDeleted)
                throw new ControllerDbException(ControllerErrorCode.SubflowWasDeletedWhileEditing);

            return subflowInfo;
        }
        #endregion AddFlowProprty


        #region Rename Subflow Flow Property

        public static (SubFlowInfo subFlow, BuildingBlockInfo flowPropertyOwner) RenameSubflowFlowProperty(IDBWorkContext context, Guid templateId, string newTitle)
        {
            // These are the instance copies made from this template property, which are renamed
            // along with it.
            List<FlowPropertyInfo> instanceProperties = FlowPropertyUnitOfWork.GetPropertiesByTemplateId(context.DBSession, new List<Guid> { templateId });

            FlowPropertyInfo currentFlowProperty = CommonUnitOfWork.Get<FlowPropertyInfo>(templateId);
            var input = new List<Guid> { currentFlowProperty.Id };

            // An empty owner marks a property type other than sub-flow input or output, which is
            // reported as an error below.
            Guid ownerId = Guid.Empty;
            switch(currentFlowProperty.Type)
            {
                // choose selected flow property owner
                case FlowPropertyEnum.SubFlowOutput:
                    var connectedPropertyInfosToRename = FlowPropertyUnitOfWork.GetOutputConnectedPropertyInfos(context.DBSession, input);
                    var outputPropertyToRename = connectedPropertyInfosToRename?.FirstOrDefault();
                    if(outputPropertyToRename is null) throw new ControllerDbException(ControllerErrorCode.SubflowFlowPropertyRenameFailed, "Connected output property infos of flow properties in block to rename not found");
                    var propertyToRename = CommonUnitOfWork.Get<FlowPropertyInfo>(outputPropertyToRename.InputFlowPropertyId);
                    if(propertyToRename is null) throw new ControllerDbException(ControllerErrorCode.SubflowFlowPropertyRenameFailed, "Connected input Flow Property of block to rename not found");
                    ownerId = propertyToRename.ParentBuildingBlockId;
                    break;
                case FlowPropertyEnum.SubFlowInput:
                    var connectedPropertyInfosToRenameInput = FlowPropertyUnitOfWork.GetInputConnectedPropertyInfos(context.DBSession, input);
                    var inputPropertyToRename = connectedPropertyInfosToRenameInput?.FirstOrDefault();
                    if(inputPropertyToRename is null) throw new ControllerDbException(ControllerErrorCode.SubflowFlowPropertyRenameFailed, "Connected input property infos of flow properties in block to rename not found");
                    var propertyToRenameOutput = CommonUnitOfWork.Get<FlowPropertyInfo>(inputPropertyToRename.OutputFlowPropertyId);
                    if(propertyToRenameOutput is null) throw new ControllerDbException(ControllerErrorCode.SubflowFlowPropertyRenameFailed, "Connected output Flow Property of block to rename not found");
                    ownerId = propertyToRenameOutput.ParentBuildingBlockId;
                    break;
            }

            if (ownerId == Guid.Empty) { throw new ControllerDbException(ControllerErrorCode.SubflowFlowPropertyRenameFailed, "Incorrect flow property type"); }
            var block = CommonUnitOfWork.Get<BuildingBlockInfo>(ownerId);
            if(block is null) throw new ControllerDbException(ControllerErrorCode.SubflowFlowPropertyRenameFailed, "Block to rename not found");

            currentFlowProperty.Title = newTitle;
            UnitOfWorkFactory.Update(currentFlowProperty, context);
            block.Title = newTitle;
            UnitOfWorkFactory.Update(block, context);

            foreach(var flowProperty in instanceProperties) // rename template building block flow properties
            {
                flowProperty.Title = newTitle;
                CommonUnitOfWork.Update(flowProperty, context.DBSession);
            }

            Guid subflowId = currentFlowProperty.ParentBuildingBlockId;

            SubFlowInfo subFlowInfo = GetWithProperty(new List<Guid> { subflowId }, context.DBSession).FirstOrDefault();
            context.GenerateLogItem(AuditEventType.SubflowFlowpropertyNameUpdated, subflowId);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Template, subflowId);

            return (subFlowInfo, block);
        }
        #endregion Rename Subflow Flow Property

        #region Update

        public static List<object> Update(IDBWorkContext context, SubFlowInfo info)
        {
            List<object> result = new List<object>();
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Template, info.Id);

            List<FlowPropertyInfo> oldProperties = FlowPropertyUnitOfWork.GetProperties(context.DBSession, new List<Guid> { info.Id });
            List<FlowPropertyInfo> currentProperties = info.FlowProperties.ToList();

            List<Guid> newIds = currentProperties.Select(e => e.Id).ToList();
            List<Guid> oldIds = oldProperties.Select(e => e.Id).ToList();

            List<FlowPropertyInfo> toDelete = oldProperties.Where(e => !newIds.Contains(e.Id)).ToList();
            // New properties are added in SortOrder order so the instance copies are created in
            // the same order.
            List<FlowPropertyInfo> toInsert = currentProperties.Where(e => !oldIds.Contains(e.Id)).OrderBy(e => e.SortOrder).ToList();
            List<FlowPropertyInfo> instanceFlowPropertiesToDelete = FlowPropertyUnitOfWork.GetPropertiesByTemplateId(context.DBSession, toDelete.Select(e => e.Id).ToList());
            instanceFlowPropertiesToDelete.AddRange(toDelete);

            var oldlFlowProperties = FlowPropertyUnitOfWork.GetPropertiesByTemplateId(context.DBSession, info.FlowProperties.Select(x => x.Id).ToList());

            List<FlowPropertyInfo> toUpdateTitle = new List<FlowPropertyInfo>();
            List<FlowPropertyInfo> instancesToUpdate = new List<FlowPropertyInfo>();

            foreach (FlowPropertyInfo template in info.FlowProperties)
            {
                // Only instances whose title differs from their template are rewritten.
                var templateInstances = oldlFlowProperties.Where(x => x.TemplateId == template.Id && x.Title != template.Title).ToList();
                instancesToUpdate.AddRange(templateInstances);

                var toUpdate = templateInstances.Select(x =>
                {
                    var copy = x.DeepClone();
                    copy.Title = template.Title;
                    // The template takes over the instance's sort order; with several instances
                    // the last one wins. This changes info.FlowProperties in place.
                    template.SortOrder = x.SortOrder;
                    return copy;
                }).ToList();

                toUpdateTitle.AddRange(toUpdate);
            }

            UpdateTitles(context.DBSession, info, oldProperties);

            if (instancesToUpdate.Any())
            {
                // Title changes are written as delete plus insert of cloned rows with the same
                // ids, so the delete must come first.
                FlowPropertyUnitOfWork.Delete(context.DBSession, instancesToUpdate);
                FlowPropertyUnitOfWork.Insert(context.DBSession, toUpdateTitle);

            }
            if (toInsert.Any())
            {
                OnAddTemplateFlowProperty(context.DBSession, info.Id, toInsert);
            }

            // Removed template properties are deleted together with all their instance copies.
            FlowPropertyUnitOfWork.Delete(context.DBSession, instanceFlowPropertiesToDelete);
            context.GenerateLogItem(AuditEventType.SubflowFlowpropertyNameUpdated, info.Id);
            result.AddRange(FlowTreeHierarchyItemUnitOfWork.UpdateHierarchyInfo(info, context.DBSession));
            return result;
        }

        private static void UpdateTitles(IDBSession session, SubFlowInfo info, List<FlowPropertyInfo> toUpdateTitle)
        {
            if(toUpdateTitle == null || !toUpdateTitle.Any())
                return;

            IBaseEntityManager<FlowPropertyInfo> manager = DBContainer.GetManager<IBaseEntityManager<FlowPropertyInfo>>(session);
            foreach(FlowPropertyInfo flowProperty in toUpdateTitle)
            {
                FlowPropertyInfo property = info.FlowProperties.FirstOrDefault(e => e.Id == flowProperty.Id);
                if(property != null && flowProperty.Title != property.Title)
                {
                    flowProperty.Title = property.Title;
                    manager.Update(flowProperty);
                }
            }
        }


        /// <summary>
        /// The template properties themselves are inserted in the same batch as one copy per placed
        /// instance block; each copy points to its source with TemplateId.
        /// </summary>
        private static void OnAddTemplateFlowProperty(IDBSession session, Guid subflowId, List<FlowPropertyInfo> toAddTemplateFlowProperties)
        {
            List<BuildingBlockInfo> templateInstances = DBContainer.GetManager<IBuildingBlockEntityManager>(session).GetByTemplateId(new List<Guid> { subflowId });
            List<FlowPropertyInfo> result = toAddTemplateFlowProperties.ToList();
            foreach (BuildingBlockInfo block in templateInstances)
            {
                List<FlowPropertyInfo> toAdd = toAddTemplateFlowProperties.Select(e => new FlowPropertyInfo
                {
                    Id = Guid.NewGuid(),
                    TemplateId = e.Id,
                    Title = e.Title,
                    Key = e.Key,
                    LType = e.LType,
                    SortOrder = e.SortOrder,
                    ParentBuildingBlockId = block.Id,
                    Type = e.Type,
                }).ToList();
                result.AddRange(toAdd);
            }

            FlowPropertyUnitOfWork.Insert(session, result);
        }

        #endregion Update

        #region Protected

        private static IEnumerable<T> GetInternal<T>(List<Guid> ids = null) where T : IBaseAsset, new()
        {
            // Opens its own session on the main database rather than using a work context, so
            // reads here are not part of a caller's transaction.
            return DBSessionHelper.Main.Execute(session =>
            {
                return GetWithProperty(ids, session).OfType<T>().ToList();
            });
        }
        #endregion Protected

        #region Private
        public static List<SubFlowInfo> GetWithProperty(List<Guid> ids, IDBSession session)
        {
            List<SubFlowInfo> subFlowInfos = Get(ids, session);
            Dictionary<Guid, List<FlowPropertyInfo>> properties = FlowPropertyUnitOfWork.GetProperties(session, subFlowInfos.Select(e => e.Id).ToList()).GroupBy(e => e.ParentBuildingBlockId).ToDictionary(e => e.Key, e => e.ToList());

            foreach (SubFlowInfo subFlowInfo in subFlowInfos)
            {
                if (properties.TryGetValue(subFlowInfo.Id, out List<FlowPropertyInfo> flowProperties))
                    subFlowInfo.FlowProperties = flowProperties;
            }
            return subFlowInfos;
        }

        public static List<SubFlowInfo> Get(List<Guid> ids, IDBSession session)
        {
            IBaseEntityManager<SubFlowInfo> manager = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(session);
            // A null list means all sub-flows. A single id goes through the single-row lookup,
            // which returns an empty list when nothing is found.
            if(ids is null)
                return manager.Get().ToList();
            if(ids.Count == 1)
            {
                SubFlowInfo entity = manager.Get(ids[0]);
                return entity is null ? new List<SubFlowInfo>() : new List<SubFlowInfo> { entity };
            }
            return manager.Get(ids).ToList();
        }

        #endregion Private

        #region Delete

        /// <summary>
        /// Revision info is collected before any row is deleted, while the sub-flows still exist.
        /// </summary>
        public static void Delete(IDBWorkContext context, List<Guid> assetIds)
        {
            IBaseEntityManager<SubFlowInfo> manager = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(context.DBSession);

            List<SubFlowInfo> subFlows = manager.Get(assetIds).ToList();

            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryInfoForDeletedSubFlow(context, subFlows);

            IBuildingBlockEntityManager blockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(context.DBSession);
            IFlowpropertyEntityManager propertyManager = DBContainer.GetManager<IFlowpropertyEntityManager>(context.DBSession);

            List<Guid> flowchartIds = subFlows.Select(e => e.FlowchartId).ToList();

            FlowchartUnitOfWork.Delete(context.DBSession, flowchartIds);
            manager.Delete(subFlows);

            // Covers both instance blocks placed elsewhere and the template block that shares the
            // sub-flow id.
            List<BuildingBlockInfo> blocks = blockManager.GetByTemplateId(assetIds);
            blocks.AddRange(blockManager.Get(assetIds));

            if(!blocks.Any())
                return;

            List<Guid> blockIds = blocks.Select(e => e.Id).ToList();
            List<FlowPropertyInfo> flowProperties = propertyManager.GetByBlockIds(blockIds);
            IConnectedPropertyInfoEntityManager connectedPropertyInfoEntityManager = DBContainer.GetManager<IConnectedPropertyInfoEntityManager>(context.DBSession);
            List<ConnectedPropertyInfo> connectors = connectedPropertyInfoEntityManager.GetByOutputPropertyIds(flowProperties.Select(x => x.Id).ToList());
            // Output connections are attached so the property delete can also remove their links.
            flowProperties.ForEach(x => { x.ConnectedTo = connectors.Where(e => e.OutputFlowPropertyId == x.Id).ToList(); });

            blockManager.Delete(blocks);
            if (flowProperties.Any())
            {
                FlowPropertyUnitOfWork.Delete(context.DBSession, flowProperties);
            }
        }
        #endregion Delete

        #region Server Only

        /// <summary>
        /// Reads nothing beyond ids: it only marks every sub-flow and its flowchart as affected so
        /// the revision step saves them again.
        /// </summary>
        public static void ResaveAllSubflows(IDBWorkContext context)
        {
            SubFlowInfo[] subflows = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(context.DBSession).Get().ToArray();
            List<Guid> subflowIds = subflows.Select(e => e.Id).ToList();
            List<Guid> flowchartIds = subflows.Select(e => e.FlowchartId).ToList();

            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Flowchart, flowchartIds);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Template, subflowIds);
        }
        #endregion
    }
}
