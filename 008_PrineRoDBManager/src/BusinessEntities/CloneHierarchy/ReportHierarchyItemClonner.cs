using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Reports;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy
{
    /// <summary>
    /// Copies a report hierarchy item with its children, their full report infos and metadata,
    /// giving each copy new identifiers.
    /// </summary>
    internal class ReportHierarchyItemClonner : HierarchyMetadataItemClonner<ReportHierarchy, ReportHierarchySortOrder, ReportHierarchyItemMetadata>
    {
        /// <summary>
        /// Stays empty when no report metadata ids are collected, so the message then carries an
        /// empty list.
        /// </summary>
        List<ReportFullInfo> ReportInfos = new List<ReportFullInfo>();

        public ReportHierarchyItemClonner(IMainDBSession session, Guid requestId, ReportHierarchy asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId)
            : base(session, requestId, asset, destinationAssetId, copyMode, newHierarchyItemId)
        {
        }

        /// <summary>
        /// Hierarchy ids are remapped before metadata ids; every step asks GetNewId for the same
        /// old id, so all references to one record end up on one new id.
        /// </summary>
        protected override void Remap()
        {
            RemapClonedItemId();
            RemapHierarchyId();
            RemapInfos();
            RemapMetadataIds();
        }

        protected override void RemapClonedItemId()
        {
            // Each field goes through GetNewId, so the parent and metadata links follow the same
            // remapping as the ids of the copied items.
            hierarchyItem.Id = GetNewId(hierarchyItem.Id);
            hierarchyItem.ParentId = GetNewId(hierarchyItem.ParentId);
            hierarchyItem.MetadataId = GetNewId(hierarchyItem.MetadataId);
        }

        protected override void RemapHierarchyId()
        {
            hierarchyItems.ForEach(item =>
            {
                item.Id = GetNewId(item.Id);
                item.PreviousSiblingId = GetNewId(item.PreviousSiblingId);
                item.ParentId = GetNewId(item.ParentId);
                item.MetadataId = GetNewId(item.MetadataId);
            });
        }

        void RemapInfos()
        {
            // Runs in parallel, so GetNewId is called from several threads at once.
            Parallel.ForEach(ReportInfos, info =>
            {
                info.Id = GetNewId(info.Id);
                // The common filter keeps the report's own id, so it must be set after the report
                // id is remapped.
                info.CommonFilter.Id = info.Id;
                info.PreviousSiblingId = GetNewId(info.PreviousSiblingId);
                info.ParentId = GetNewId(info.ParentId);
            });
        }


        protected override void CollectItems()
        {
            base.CollectItems();
            CollectReportInfos();
        }

        void CollectReportInfos()
        {
            // Parent folders have no report details, so only their hierarchy entries are copied.
            var metadataIds = hierarchyItems.Where(e => e.Type != EnumAssetHierarchyType.ParentFolder).Select(e => e.MetadataId).ToList();

            // The cloned item is held apart from its children, so its metadata id is added only
            // when it is a report itself.
            if (hierarchyItem.Type == EnumAssetHierarchyType.Report)
            {
                metadataIds.Add(hierarchyItem.MetadataId);
            }

            // The fetch is skipped when there are no ids, leaving the list empty rather than
            // querying with none.
            if (metadataIds.Any())
            {
                ReportInfos = ReportUnitOfWork.Get(session, metadataIds);
            }

        }

        protected override ICloneHierarchyItem CreatCloneInfo()
        {
            return new CloneReportHierarchyItemsMessage
            {
                HierarchyItem = hierarchyItem,
                HierarchyItems = hierarchyItems,
                MessageId = requestId,
                SortOrders = sortOrders,
                Metadatas = metadatas,
                ReportInfos = ReportInfos,
            };
        }
    }



}
