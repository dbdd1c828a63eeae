using System;
using System.Collections.Generic;
using PrineRo.Entities.Dashboards;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for widgets with their full info, read or deleted per dashboard.
    /// </summary>
    internal interface IWidgetFullInfoEntityManager : IBaseEntityManager<WidgetFullInfo>, IBaseDBSessionManager
    {
        void DeleteByDashboadrId(Guid dashboardId);
        IEnumerable<Widget> GetWidgetsByDashboardId(Guid dashboardId);
        IEnumerable<WidgetFullInfo> GetWidgetsByDashboardIds(List<Guid> dashboardIds);
    }
}
