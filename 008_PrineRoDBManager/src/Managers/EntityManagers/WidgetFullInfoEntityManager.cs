using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Dashboards;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Widget queries joined with their sort order for dashboards.
    /// </summary>
    internal class WidgetFullInfoEntityManager : MainDBEntityManager<WidgetFullInfo>, IWidgetFullInfoEntityManager
    {
        private static readonly string widgetTableName = nameof(Widget);
        private static readonly string widgetIsDeleted = nameof(Widget.IsDeleted);
        private static readonly string dashboardIdName = nameof(Widget.ParentId);
        /// <summary>
        /// The null fallback never applies, since Type.Name is never null.
        /// </summary>
        private static readonly string sortOrderTableName = typeof(DashboardWidgetSortOrder).Name ?? "";
        public WidgetFullInfoEntityManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Soft-deletes: widgets are flagged IsDeleted=1 rather than removed, so reads must filter
        /// on IsDeleted = 0.
        /// </summary>
        public void DeleteByDashboadrId(Guid dashboardId)
        {
            Session.Query.Execute(Session.Connection, $"UPDATE {widgetTableName} SET {widgetIsDeleted}=1 WHERE {dashboardIdName} = '{dashboardId}'", null, Session.Transaction);
        }

        public IEnumerable<Widget> GetWidgetsByDashboardId(Guid dashboardId)
        {
            // The left join keeps widgets that have no sort row, whose PreviousSiblingId then
            // comes back null.
            var result = Session.Query.Get<Widget>(Session.Connection, $"SELECT *, {sortOrderTableName}.{nameof(DashboardWidgetSortOrder.PreviousSiblingId)} FROM {nameof(Widget)} " +
                $" LEFT JOIN {sortOrderTableName} ON {nameof(Widget)}.Id={sortOrderTableName}.Id " +
                $"WHERE {nameof(Widget)}.{nameof(Widget.IsDeleted)} = 0 AND {nameof(Widget.ParentId)}='{dashboardId}'");

            return result.ToList();
        }

        public IEnumerable<WidgetFullInfo> GetWidgetsByDashboardIds(List<Guid> dashboardIds)
        {
            // An empty id list yields IN (), which SQLite accepts and matches nothing.
            var result = Session.Query.Get<WidgetFullInfo>(Session.Connection, $"SELECT *, {sortOrderTableName}.{nameof(DashboardWidgetSortOrder.PreviousSiblingId)} FROM {nameof(Widget)} " +
                $" LEFT JOIN {sortOrderTableName} ON {typeof(Widget).Name}.Id={sortOrderTableName}.Id " +
                $"WHERE {typeof(Widget).Name}.IsDeleted = 0 AND ParentId in ({string.Join(",", dashboardIds.Select(e => $"'{e}'"))})");

            return result.ToList();
        }
    }
}
