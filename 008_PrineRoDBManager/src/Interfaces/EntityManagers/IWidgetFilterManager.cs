using System;
using System.Collections.Generic;
using PrineRo.Entities.Abstraction.Filters;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for filters that belong to a dashboard widget, read and deleted per widget.
    /// </summary>
    public interface IWidgetFilterManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : HierarchyFilter, new()
    {
        List<T> GetByWidgetId(Guid reportId);

        void DeleteByWidgetId(Guid reportId);
    }
}
