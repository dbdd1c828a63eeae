using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Abstraction.Filters;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public class WidgetUnitOfWork
    {
        public static string widgetTableName = nameof(Widget);
        public static string widgetIsDeleted = nameof(SoftDeletableAsset.IsDeleted);
        public static string dashboardIdName = nameof(Widget.ParentId);
        /// <summary>
        /// Table name built from the two type names, DashboardWidgetSortOrder followed by
        /// SortOrder.
        /// </summary>
        private static readonly string sortOrderTableName = nameof(DashboardWidgetSortOrder) + nameof(SortOrder);

        public static WidgetFullInfo Get(Guid id)
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                var widget = DBContainer
                    .GetManager<IBaseEntityManager<WidgetFullInfo>>(session).Get(id);
                FillFilters(new[] { widget }, session);
                return widget;
            });
        }

        public static IEnumerable<T> Get<T>() where T : IBaseAsset, new()
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                var widgets = DBContainer
                .GetManager<IBaseEntityManager<WidgetFullInfo>>(session).Get()
                .ToList();
                FillFilters(widgets, session);
                // The cast works only when T is WidgetFullInfo or a type it derives from;
                // otherwise it throws InvalidCastException at runtime.
                return (IEnumerable<T>)widgets;
            });
        }

        /// <summary>
        /// Loads the environment, schedule and flow hierarchy ids for each widget using three
        /// queries per widget. The cost grows linearly with the number of widgets.
        /// </summary>
        private static void FillFilters(IEnumerable<WidgetFullInfo> fullInfos, IDBSession session)
        {
            var widgetEnvironmentHierarchyFilter =
                    DBContainer.GetManager<IWidgetFilterManager<WidgetEnvironmentHierarchyFilter>>(session);
            var widgetFlowHierarchyFilter =
                    DBContainer.GetManager<IWidgetFilterManager<WidgetFlowHierarchyFilter>>(session);
            var widgetScheduleHierarchyFilter =
                    DBContainer.GetManager<IWidgetFilterManager<WidgetScheduleHierarchyFilter>>(session);

            foreach (var fullInfo in fullInfos)
            {
                fullInfo.EnvironmentFilter = widgetEnvironmentHierarchyFilter.GetByWidgetId(fullInfo.Id).Select(e => e.HierarchyId).ToList();
                fullInfo.ScheduleFilter = widgetScheduleHierarchyFilter.GetByWidgetId(fullInfo.Id).Select(e => e.HierarchyId).ToList();
                fullInfo.FlowFilter = widgetFlowHierarchyFilter.GetByWidgetId(fullInfo.Id).Select(e => e.HierarchyId).ToList();
            }
        }

        public static void Insert(WidgetFullInfo fullInfo, IDBWorkContext context)
        {
            var session = context.DBSession;
            var baseManager = DBContainer.GetManager<IBaseEntityManager<Widget>>(session);

            // The sort order is created before the widget row is inserted, because it sets
            // PreviousSiblingId on fullInfo and that value is then saved with the widget.
            CreateSortOrder(session, fullInfo);
            baseManager.Insert(fullInfo);

            InsertFilters(fullInfo, session);

            context.GenerateLogItem(AuditEventType.ItemAdded, fullInfo.Id);
        }

        /// <summary>
        /// Clones are inserted in bulk without creating sort orders, so each one keeps the
        /// PreviousSiblingId it already carries.
        /// </summary>
        public static void InsertCloned(IDBWorkContext context, List<WidgetFullInfo> fullInfos)
        {
            var session = context.DBSession;
            var baseManager = DBContainer.GetManager<IBaseEntityManager<Widget>>(session);
            baseManager.Insert(fullInfos.OfType<Widget>().ToList());

            InsertFilter(fullInfos.SelectMany(e => e.GetFlowFilters()).ToList(), session);
            InsertFilter(fullInfos.SelectMany(e => e.GetEnvironmentFilters()).ToList(), session);
            InsertFilter(fullInfos.SelectMany(e => e.GetScheduleFilters()).ToList(), session);
            fullInfos.ForEach(it => context.GenerateLogItem(AuditEventType.ItemAdded, it.Id));
        }

        private static void CreateSortOrder(IDBSession session, WidgetFullInfo fullInfo)
        {
            var sortOrderManager = DBContainer
                .GetManager<ISortEntityManager<DashboardWidgetSortOrder>>(session);

            var sortOrder = CreateLastWidgetSortOrder(session, fullInfo);
            sortOrderManager.Insert(sortOrder);
            fullInfo.PreviousSiblingId = sortOrder.PreviousSiblingId;
        }

        public static DashboardWidgetSortOrder CreateLastWidgetSortOrder(IDBSession session, Widget widget)
        {
            var sortOrder = new DashboardWidgetSortOrder()
            {
                Id = widget.Id
            };

            // ParentId must hold a dashboard id; .Value throws when it is null.
            var widgets = GetWidgetsByDashboardId(session, widget.ParentId.Value).ToList();

            // On an empty dashboard PreviousSiblingId stays unset, which makes the new widget the
            // first in order.
            if (widgets.Any())
            {
                // Widgets are sorted by their sibling chain so that Last() is the current tail. A
                // new widget is appended after it, for example after C in the chain A→B→C.
                SortOrderHelper.Sort(widgets);
                sortOrder.PreviousSiblingId = widgets.Last().Id;
            }

            return sortOrder;
        }

        public static List<object> Update(WidgetFullInfo fullInfo, IDBWorkContext context)
        {
            var session = context.DBSession;
            var manager = DBContainer.GetManager<IBaseEntityManager<Widget>>(session);
            // The old state is read through Get, which opens its own session, before the update.
            // It has to come first so the audit diff compares the stored widget with the incoming
            // one.
            var oldFullInfo = Get(fullInfo.Id);

            manager.Update(fullInfo);

            UpdateFilters(fullInfo, session);

            context.GenerateLogItem(
                AuditEventType.ItemEdited,
                fullInfo.Id,
                ObjectDiffHelper.GetObjectDiffDescription(oldFullInfo, fullInfo)
                );

            // Update commits the session itself, so a caller cannot roll back the widget row, its
            // filters and the audit entry after this returns.
            session.Commit();
            return new List<object> { fullInfo }; 
        }

        private static void InsertFilter<T>(List<T> filter, IDBSession session) where T : HierarchyFilter, new()
        {
            // An insert is skipped for a null or empty list, so the manager is never called with
            // nothing to write.
            if (filter != null && filter.Any())
            {
                DBContainer.GetManager<IWidgetFilterManager<T>>(session).Insert(filter);
            }
        }

        /// <summary>
        /// The filter rows are replaced rather than merged: every existing row for the widget is
        /// deleted first. A null or empty list therefore leaves the widget with no filters of that
        /// type.
        /// </summary>
        private static void UpdateFilter<T>(List<T> filter, Guid widgetId, IDBSession session) where T : HierarchyFilter, new()
        {
            var manager = DBContainer.GetManager<IWidgetFilterManager<T>>(session);
            manager.DeleteByWidgetId(widgetId);

            if (filter != null && filter.Any())
            {
                manager.Insert(filter);
            }
        }

        public static void DeleteByDashboadrId(IDBSession session, Guid dashboardId)
        {
            DBContainer
                .GetManager<IWidgetFullInfoEntityManager>(session)
                .DeleteByDashboadrId(dashboardId);
        }

        private static IEnumerable<Widget> GetWidgetsByDashboardId(IDBSession session, Guid dashboardId)
        {
            return DBContainer
                           .GetManager<IWidgetFullInfoEntityManager>(session)
                           .GetWidgetsByDashboardId(dashboardId);
        }

        public static IEnumerable<WidgetFullInfo> GetWidgetsByDashboardId(IDBSession session, List<Guid> dashboardId)
        {
            var result = DBContainer
                           .GetManager<IWidgetFullInfoEntityManager>(session)
                           .GetWidgetsByDashboardIds(dashboardId);
            FillFilters(result, session);
            return result;
        }

        public static NotificationModel<WidgetFullInfo> Delete(WidgetFullInfo entity, IDBWorkContext context)
        {
            var session = context.DBSession;
            // This is a soft delete. IsDeleted is set on the entity before manager.Delete receives
            // it.
            entity.IsDeleted = true;

            var manager = DBContainer.GetManager<IBaseEntityManager<Widget>>(session);
            var sortOrderManager = DBContainer.GetManager<ISortEntityManager<DashboardWidgetSortOrder>>(session);
            manager.Delete(entity);

            var sortOrder = new DashboardWidgetSortOrder { Id = entity.Id, PreviousSiblingId = entity.PreviousSiblingId };

            // The next widget's sort order is relinked before this row is deleted, while its
            // PreviousSiblingId still points at this widget. The result is null when nothing
            // follows it, and the notification then carries a null list.
            var updatedSortOrder = sortOrderManager.UpdateNextEntitySortOrder(sortOrder);
            sortOrderManager.Delete(sortOrder);


            context.GenerateLogItem(AuditEventType.ItemRemoved, entity.Id);
            return new NotificationModel<WidgetFullInfo>()
            {
                SortOrderUpdatedList = updatedSortOrder is null
                ? (List<(Guid, Guid?)>)null
                : new List<(Guid, Guid?)>() { (updatedSortOrder.Id, updatedSortOrder.PreviousSiblingId) }
            };
        }

        private static void InsertFilters(WidgetFullInfo fullInfo, IDBSession session)
        {
            InsertFilter<WidgetFlowHierarchyFilter>(fullInfo.GetFlowFilters(), session);
            InsertFilter<WidgetEnvironmentHierarchyFilter>(fullInfo.GetEnvironmentFilters(), session);
            InsertFilter<WidgetScheduleHierarchyFilter>(fullInfo.GetScheduleFilters(), session);
        }

        private static void UpdateFilters(WidgetFullInfo fullInfo, IDBSession session)
        {
            UpdateFilter<WidgetFlowHierarchyFilter>(fullInfo.GetFlowFilters(), fullInfo.Id, session);
            UpdateFilter<WidgetEnvironmentHierarchyFilter>(fullInfo.GetEnvironmentFilters(), fullInfo.Id, session);
            UpdateFilter<WidgetScheduleHierarchyFilter>(fullInfo.GetScheduleFilters(), fullInfo.Id, session);
        }
    }
}
