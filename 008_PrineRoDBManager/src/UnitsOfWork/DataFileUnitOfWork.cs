using PrineRo.Base.DB;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using Calvanix.Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class DataFileUnitOfWork
    {
        /// <summary>
        /// Returns the data-file record and the tree item, in that order.
        /// </summary>
        public static List<object> Insert(
          IDBWorkContext context,
          DataFileInfo info,
          FlowTreeHierarchyItem hierarchyItem)
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.DataFile, info.Id);
            IBaseEntityManager<HierarchyItemMetadata> metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
            IFlowTreeHierarchyEntityManager hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
            var dataFileInfoManager = DBContainer.GetManager<IBaseEntityManager<DataFileInfo>>(context.DBSession);
            var sortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);
            // The title is set before metadata and the data-file record copy it, so all three
            // carry the same name.
            AssetNameHelper.UpdateTitle(context.DBSession, hierarchyItem, "");
            info.Title = hierarchyItem.Title;
            // Computed before the item is inserted, so the new item is placed after its existing
            // siblings under the same parent.
            FlowTreeHierarchyItemSortOrder hierarchyItemSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder>(hierarchyItem, f => hierarchyManager.GetByParentId(f));
            var metadata = new HierarchyItemMetadata()
            {
                Id = info.Id,
                Type = hierarchyItem.Type,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };
            hierarchyItem.IsReferenced = false;
            // The metadata shares the data-file id, linking the tree item, metadata and data-file
            // record through one key.
            hierarchyItem.MetadataId = metadata.Id;
            hierarchyItem.PreviousSiblingId = hierarchyItemSortOrder.PreviousSiblingId;
            dataFileInfoManager.Insert(info);
            metadataManager.Insert(metadata);
            hierarchyManager.Insert(hierarchyItem);
            sortOrderManager.Insert(hierarchyItemSortOrder);
            context.GenerateLogItem(AuditEventType.DataFileAdded, info.Id);
            return new List<object>()
      {
         info,
         hierarchyItem
      };
        }

        /// <summary>
        /// Builds the data-file record from the tree item's dates, title and description; its id is
        /// left at the DataFileInfo default.
        /// </summary>
        internal static List<object> Insert(
          FlowTreeHierarchyItem hierarchyItem,
          IDBWorkContext context)
        {
            var dataFileInfo = new DataFileInfo()
            {
                DateModify = hierarchyItem.DateModify,
                DateCreation = hierarchyItem.DateCreation,
                Title = hierarchyItem.Title,
                Description = hierarchyItem.Description
            };
            return Insert(context, dataFileInfo, hierarchyItem);
        }

        /// <summary>
        /// Reads raw file content from the media store, not from the main session.
        /// </summary>
        public static List<DataFileSource> GetDataFiles(List<Guid> rawIdList)
        {
            return DBSessionHelper.Media.Execute(session => GetDataFiles(session, rawIdList));
        }

        private static List<DataFileSource> GetDataFiles(
          IDBSession session,
          List<Guid> rawIdList)
        {
            return DBContainer.GetManager<MediaDBEntityManager<DataFileSource>>(session).Get(rawIdList).ToList();
        }

        public static void Delete(
          IDBWorkContext context,
          List<Guid> assetIds,
          bool deleteUsage)
        {
            // Affected flowcharts are collected before anything is deleted, while the usages can
            // still be found.
            RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LFileEntity>(context, assetIds);
            IBaseEntityManager<DataFileInfo> dataFileInfoManager = DBContainer.GetManager<IBaseEntityManager<DataFileInfo>>(context.DBSession);
            List<DataFileInfo> dataFileInfos = dataFileInfoManager.Get(assetIds).ToList();
            // Only ids that were actually found are kept, so usage cleanup below ignores ids with
            // no stored data-file record.
            assetIds = dataFileInfos.Select(e => e.Id).ToList();
            dataFileInfoManager.Delete(dataFileInfos);
            // With deleteUsage false, only the data-file records go; flow properties that use the
            // files are left in place.
            if (!deleteUsage)
                return;
            List<FlowPropertyInfo> usageProperties = FlowPropertyUnitOfWork.DeleteUsageProperties<LFileEntity>(context.DBSession, assetIds);
            // No usages means no business component can hold a nested use, so the structure
            // cleanup is skipped.
            if (!usageProperties.Any())
                return;
            IBuildingBlockEntityManager buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(context.DBSession);
            List<Guid> buildingBlockIds = usageProperties.Select(e => e.ParentBuildingBlockId).Distinct().ToList();
            // Only sub-flow building blocks have their structure properties
            // removed; other blocks lose just the usage properties deleted above.
            List<Guid> businessComponentIds = buildingBlockManager.Get(buildingBlockIds).Where(e => e.Type == BuildingBlockEnum.SubFlow).Select(e => e.Id).ToList();
            if (!businessComponentIds.Any())
                return;
            List<FlowPropertyInfo> blockProperties = DBContainer.GetManager<IFlowpropertyEntityManager>(context.DBSession).GetByBlockIds(businessComponentIds);
            List<FlowPropertyInfo> structureProperties = blockProperties.Where(e => e.Type == FlowPropertyEnum.Structure || e.Type == FlowPropertyEnum.StructureList).ToList();
            List<FlowPropertyInfo> childProperties = blockProperties.Where(e => e.ParentFlowPropertyId.HasValue).ToList();
            List<Guid> parentIds = structureProperties.Select(e => e.Id).ToList();
            // Walks the nesting level by level: each pass collects the children of the previous
            // level's properties, stopping when a level has no children.
            while (parentIds.Any())
            {
                // ParentFlowPropertyId.Value is safe here because childProperties holds only
                // entries where it has a value.
                List<FlowPropertyInfo> flowPropertyInfoList = childProperties.Where(e => parentIds.Contains(e.ParentFlowPropertyId.Value)).ToList();
                structureProperties.AddRange(flowPropertyInfoList);
                parentIds = flowPropertyInfoList.Select(e => e.Id).ToList();
            }
            // Deletes the structure and structure-list properties of every affected business
            // component together with all their nested descendants, not only those that referenced
            // the file.
            FlowPropertyUnitOfWork.Delete(context.DBSession, structureProperties);
        }

        public static void InsertDataFiles(
          IDBSession session,
          List<DataFileSource> dataFileSources)
        {
            DBContainer.GetManager<MediaDBEntityManager<DataFileSource>>(session).Insert(dataFileSources);
        }

        public static void InsertDataFileInfoList(
          IDBWorkContext context,
          List<DataFileInfo> dataFileInfoList)
        {
            // Each inserted record gets its own DataFileAdded audit entry; titles and tree
            // placement are not touched here.
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.DataFile, dataFileInfoList);
            DBContainer.GetManager<IBaseEntityManager<DataFileInfo>>(context.DBSession).Insert(dataFileInfoList);
            dataFileInfoList.ForEach(it => context.GenerateLogItem(AuditEventType.DataFileAdded, it.Id));
        }
    }
}
