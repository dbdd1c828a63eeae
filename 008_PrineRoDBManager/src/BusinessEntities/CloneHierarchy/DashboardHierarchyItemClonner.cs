using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Dashboards;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy
{
    internal class DashboardHierarchyItemClonner : HierarchyMetadataItemClonner<DashboardHierarchyItem, DashboardHierarchyItemSortOrder, DashboardHierarchyItemMetadata>
    {
        List<WidgetFullInfo> widgets = new List<WidgetFullInfo>();

        public DashboardHierarchyItemClonner(IMainDBSession session, Guid requestId, DashboardHierarchyItem asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId) : base(session, requestId, asset, destinationAssetId, copyMode, newHierarchyItemId)
        {
        }

        protected override void Remap()
        {
            RemapClonedItemId();
            RemapHierarchyId();
            RemapMetadataIds();
            // Widgets are remapped last; CreatCloneInfo reads their new ids and sibling links for
            // the widget sort orders.
            RemapWidget();
        }

        private void RemapWidget()
        {
            // Parent and sibling links go through the same GetNewId mapping as the ids, so a
            // widget chain keeps its shape among the copies.
            widgets.ForEach(widget =>
            {
                widget.Id = GetNewId(widget.Id);
                widget.ParentId = GetNewId(widget.ParentId);
                widget.PreviousSiblingId = GetNewId(widget.PreviousSiblingId);
            });
        }

        protected override void CollectItems()
        {
            base.CollectItems();
            CollectWidget();
        }

        private void CollectWidget()
        {
            // Only entries typed Dashboard own widgets, so folder metadata ids are left out of the
            // widget lookup.
            var dashboardIds = metadatas.Where(e => e.Type == Entities.Enums.EnumAssetHierarchyType.Dashboard).Select(e => e.Id).ToList();
            // Runs after base.CollectItems, which must have filled metadatas first, or no widgets
            // are found.
            widgets.AddRange(WidgetUnitOfWork.GetWidgetsByDashboardId(session, dashboardIds));
        }

        protected override ICloneHierarchyItem CreatCloneInfo()
        {
            return new CloneDashbordHierarchyItemsMessage
            {
                HierarchyItem = hierarchyItem,
                HierarchyItems = hierarchyItems,
                MessageId = requestId,
                Widgets = widgets,
                SortOrders = sortOrders,
                Metadatas = metadatas,
                WidgetSortOrders = widgets.Select(e => new DashboardWidgetSortOrder
                {
                    Id = e.Id,
                    PreviousSiblingId = e.PreviousSiblingId
                }).ToList(),
            };
        }
    }
}
