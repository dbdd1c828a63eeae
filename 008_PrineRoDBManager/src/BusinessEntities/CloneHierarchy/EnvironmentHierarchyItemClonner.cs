using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Environments;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy
{
    internal class EnvironmentHierarchyItemClonner : HierarchyMetadataItemClonner<EnvironmentHierarchy, Entities.EnvironmentHierarchySortOrder, EnvironmentHierarchyItemMetadata>
    {
        List<EnvironmentInfo> EnvironmentInfos = new List<EnvironmentInfo>();

        public EnvironmentHierarchyItemClonner(IMainDBSession session, Guid requestId, EnvironmentHierarchy asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId) : base(session, requestId, asset, destinationAssetId, copyMode, newHierarchyItemId)
        {
        }

        protected override void Remap()
        {
            RemapClonedItemId();
            RemapHierarchyId();
            // Must run before RemapMetadataIds and after RemapHierarchyId, relying on GetNewId
            // returning the same new id for an old id that item MetadataId fields were given.
            RemapEnvironmentInfos();
            RemapMetadataIds();
        }

        protected override void CollectItems()
        {
            base.CollectItems();
            CollectEnvironment();
        }

        /// <summary>
        /// Unlike the base mapping, this also remaps MetadataId, because environment records are
        /// keyed by it.
        /// </summary>
        protected override void RemapClonedItemId()
        {
            hierarchyItem.Id = GetNewId(hierarchyItem.Id);
            hierarchyItem.ParentId = GetNewId(hierarchyItem.ParentId);
            hierarchyItem.MetadataId = GetNewId(hierarchyItem.MetadataId);
        }

        protected override void RemapHierarchyId()
        {
            hierarchyItems.ForEach(item =>
            {
                item.Id = GetNewId(item.Id);
                item.MetadataId = GetNewId(item.MetadataId);
                item.PreviousSiblingId = GetNewId(item.PreviousSiblingId);
                item.ParentId = GetNewId(item.ParentId);
            });
        }

        private void RemapEnvironmentInfos()
        {
            // Only the id changes; the record's other fields are copied unchanged.
            EnvironmentInfos.ForEach(info => info.Id = GetNewId(info.Id));
        }

        private void CollectEnvironment()
        {
            // Non-folder items point at environment records through MetadataId; folders have none
            // to load.
            var environmentIds = hierarchyItems.Where(e => e.Type != EnumAssetHierarchyType.Folder).Select(e => e.MetadataId).ToList();

            // The cloned root itself is not in hierarchyItems, so an environment at the root is
            // added here.
            if (hierarchyItem.Type == EnumAssetHierarchyType.Environment)
            {
                environmentIds.Add(hierarchyItem.MetadataId);
            }

            // Replaces the list instead of appending, so collecting twice does not duplicate
            // records.
            EnvironmentInfos = EnvironmentUnitOfWork.Get<EnvironmentInfo>(environmentIds, session);
        }

        protected override ICloneHierarchyItem CreatCloneInfo()
        {
            return new CloneEnvironmentHierarchyItemsMessage
            {
                HierarchyItem = hierarchyItem,
                HierarchyItems = hierarchyItems,
                MessageId = requestId,
                SortOrders = sortOrders,
                Metadatas = metadatas,
                EnvironmentInfos = EnvironmentInfos,
            };
        }
    }
}
