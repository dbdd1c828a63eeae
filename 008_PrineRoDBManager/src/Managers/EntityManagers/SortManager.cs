using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Reports;
using PrineRo.Entities.Schedules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal partial class SortManager : BaseDBManager, ISortManager
    {
        static readonly string idPropertyName = nameof(SortOrder.Id);
        static readonly string siblingIdPropertyName = nameof(SortOrder.PreviousSiblingId);

        public SortManager(PrineRo.Base.DB.IDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Picks the hierarchy manager and sort table matching the asset's runtime type; returns
        /// pairs of Guid and nullable Guid from SortAndSave.
        /// </summary>
        public List<(Guid, Guid?)> Sort<T>(T asset, Guid? siblingBeforeId, Guid? oldPreviousId) where T : IBaseAssetHierarchy, new()
        {
            if (asset is EnvironmentHierarchy)
            {
                var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(Session);
                return SortAndSave<T, EnvironmentHierarchySortOrder>(asset, siblingBeforeId, oldPreviousId, parentId => hierarchyManager.GetByParentId(parentId).Cast<T>().ToList());
            }

            if (asset is ReportHierarchy)
            {
                var hierarchyManager = DBContainer.GetManager<IReportHierarchyEntityManager>(Session);
                return SortAndSave<T, ReportHierarchySortOrder>(asset, siblingBeforeId, oldPreviousId, parentId => hierarchyManager.GetByParentId(parentId).Cast<T>().ToList());
            }

            if (asset is FlowTreeHierarchyItem)
            {
                var hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(Session);
                return SortAndSave<T, FlowTreeHierarchyItemSortOrder>(asset, siblingBeforeId, oldPreviousId, parentId => hierarchyManager.GetByParentId(parentId).Cast<T>().ToList());
            }

            if (asset is DashboardHierarchyItem)
            {
                var hierarchyManager = DBContainer.GetManager<IDashboardHierarchyEntityManager>(Session);
                return SortAndSave<T, DashboardHierarchyItemSortOrder>(asset, siblingBeforeId, oldPreviousId, parentId => hierarchyManager.GetByParentId(parentId).Cast<T>().ToList());
            }

            // Widgets are matched by pattern and sorted as Widget, since their siblings come from
            // the dashboard widget query.
            if (asset is Widget widget)
            {
                var hierarchyManager = DBContainer.GetManager<IWidgetFullInfoEntityManager>(Session);
                return SortAndSave<Widget, DashboardWidgetSortOrder>(widget, siblingBeforeId, oldPreviousId, parentId => hierarchyManager.GetWidgetsByDashboardId(parentId).ToList());
            }

            // Any other asset type throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Finds the sort row whose previous sibling is the given id, that is, the item placed
        /// right after it.
        /// </summary>
        private TOrder GetOldNextItem<TOrder>(Guid? previousSiblingId) where TOrder : SortOrder, new()
        {
            var result = Session.Query.Get<TOrder>(Session.Connection, $"SELECT * FROM {typeof(TOrder).Name} " +
                $"WHERE {siblingIdPropertyName}={previousSiblingId.ToRowValue()};");

            // Null when no item follows.
            return result != null
                ? result.FirstOrDefault()
                : default;
        }

        private Guid? GetPreviousSiblingIdByAssetId<TOrder>(Guid? assetId) where TOrder : SortOrder, new()
        {
            var result = Session.Query.Get<TOrder>(Session.Connection, $"SELECT * FROM {typeof(TOrder).Name} " +
                $"WHERE Id={assetId.ToRowValue()};");

            // Null when the asset has no sort row or is first among its siblings.
            return result?.FirstOrDefault()?.PreviousSiblingId;
        }
    }
}
