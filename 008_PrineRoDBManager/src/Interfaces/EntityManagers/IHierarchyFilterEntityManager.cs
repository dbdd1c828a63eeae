using System;
using System.Collections.Generic;
using PrineRo.Entities.Abstraction.Filters;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for filters attached to hierarchy items, fetched in bulk by item ids.
    /// </summary>
    public interface IHierarchyFilterEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : HierarchyFilter, new()
    {
        List<T> GetByHierarchyIds(List<Guid> hierarchyIds);
    }
}
