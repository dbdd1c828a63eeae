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
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy
{
    /// <summary>
    /// Copies a schedule hierarchy item with its children, their full schedule infos and metadata,
    /// giving each copy new identifiers.
    /// </summary>
    internal class ScheduleHierarchyItemClonner : HierarchyMetadataItemClonner<ScheduleHierarchy, ScheduleHierarchySortOrder, ScheduleHierarchyItemMetadata>

    {
        /// <summary>
        /// Stays empty when no schedule metadata ids are collected, so the message then carries an
        /// empty list.
        /// </summary>
        List<ScheduleFullInfo> ScheduleFullInfos = new List<ScheduleFullInfo>();

        public ScheduleHierarchyItemClonner(IMainDBSession session, Guid requestId, ScheduleHierarchy asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId)
            : base(session, requestId, asset, destinationAssetId, copyMode, newHierarchyItemId)
        {
        }

        /// <summary>
        /// Infos are remapped after the hierarchy and before metadata ids, matching the report
        /// clonner's order.
        /// </summary>
        protected override void Remap()
        {
            RemapClonedItemId();
            RemapHierarchyId();
            RemapInfos();
            RemapMetadataIds();
        }

        protected void RemapClonedItemId()
        {
            hierarchyItem.Id = GetNewId(hierarchyItem.Id);
            hierarchyItem.ParentId = GetNewId(hierarchyItem.ParentId);
            hierarchyItem.MetadataId = GetNewId(hierarchyItem.MetadataId);
        }

        protected void RemapHierarchyId()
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
            Parallel.ForEach(ScheduleFullInfos, info =>
            {
                info.Id = GetNewId(info.Id);
                // Child ids come from GetNewId on each child's own id, and each
                // child's ScheduleId is set to the new schedule id.
                info.Actions.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.ScheduleId = info.Id;
                });
                info.History.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.ScheduleId = info.Id;
                });
                info.Variables.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.ScheduleId = info.Id;
                });
            });
        }


        protected override void CollectItems()
        {
            base.CollectItems();
            CollectReportInfos();
        }

        void CollectReportInfos()
        {
            // Parent folders have no schedule details, so only their hierarchy entries are copied.
            var metadataIds = hierarchyItems.Where(e => e.Type != EnumAssetHierarchyType.ParentFolder).Select(e => e.MetadataId).ToList();

            // The cloned item is held apart from its children, so its metadata id is added only
            // when it is a schedule itself.
            if (hierarchyItem.Type == EnumAssetHierarchyType.Schedule)
            {
                metadataIds.Add(hierarchyItem.MetadataId);
            }

            // The fetch is skipped when there are no ids, leaving the list empty rather than
            // querying with none.
            if (metadataIds.Any())
            {
                ScheduleFullInfos = ScheduleUnitOfWork.Get<ScheduleFullInfo>(session, metadataIds).ToList();
            }
        }

        protected override ICloneHierarchyItem CreatCloneInfo()
        {
            return new CloneScheduleHierarchyItemsMessage
            {
                HierarchyItem = hierarchyItem,
                HierarchyItems = hierarchyItems,
                MessageId = requestId,
                SortOrders = sortOrders,
                Metadatas = metadatas,
                ScheduleInfos = ScheduleFullInfos,
            };
        }
    }



}
