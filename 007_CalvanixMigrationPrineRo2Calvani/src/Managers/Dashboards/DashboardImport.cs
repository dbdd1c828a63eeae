using System.Collections.Generic;

using Calvanix.Migration.PrineRo2Calvanix.Entities;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Managers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Dashboards;
using PrineRo.Models;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Dashboard;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Dashboards
{
    internal static class DashboardImport
    {
        public static
        (DashboardHierarchyItem dashboard, List<WidgetFullInfo> widgets)

        GetImportData(DashboardM model, 
            List<EnvironmentHierarchyMap> mapEnvironments,
            List<ProjectHierarchyMap> mapProjects,
            List<ScheduleHierarchyMap> mapRunSchedule)
        {            
            // The dashboard itself needs no id maps; only its widgets refer to environments,
            // projects and run schedules.
            DashboardHierarchyItem dashboard = DashboardsMapper.Map(model);
            List<WidgetFullInfo> widgets = DashboardsMapper.MapWidgets(model, mapEnvironments, mapProjects, mapRunSchedule);
            
            return (dashboard, widgets);
        }

        /// <summary>
        /// The dashboard hierarchy item is inserted before its widgets; a null widget list inserts
        /// only the dashboard.
        /// </summary>
        public static void Insert(IDBWorkContext context, DashboardHierarchyItem hierarchyItem, List<WidgetFullInfo> widgets)
        {
            DashboardHierarchyItemUnitOfWork.Insert(hierarchyItem, (DBWorkContext)context);
            widgets?.ForEach(w => WidgetUnitOfWork.Insert(w, context));
        }
    }
}
