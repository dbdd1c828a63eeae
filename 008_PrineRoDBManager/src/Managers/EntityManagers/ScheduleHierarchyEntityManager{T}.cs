using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Abstraction.Filters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Reads hierarchy filters of T by their HierarchyId.
    /// </summary>
    internal class ScheduleHierarchyEntityManager<T> : MainDBEntityManager<T>, IHierarchyFilterEntityManager<T>
        where T : HierarchyFilter, new()
    {
        private const string hierarchyPropertyName = "HierarchyId";

        public ScheduleHierarchyEntityManager(IMainDBSession session) : base(session)
        {
        }

        public List<T> GetByHierarchyIds(List<Guid> hierarchyIds)
        {
            // An empty hierarchyIds list builds "IN (  )", and the result of Get is not
            // null-checked here.
            var ids = string.Join(", ", hierarchyIds.Select(e => $"'{e}'"));
            var query = $"SELECT * FROM {typeof(T).Name} WHERE {hierarchyPropertyName} IN ( {ids} )";

            return Session.Query.Get<T>(Session.Connection, query).ToList();
        }
    }
}
