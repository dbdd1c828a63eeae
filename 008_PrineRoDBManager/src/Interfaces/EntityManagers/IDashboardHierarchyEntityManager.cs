using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Dashboards;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IDashboardHierarchyEntityManager : IHierarchyEntityManager<DashboardHierarchyItem>
    {
        /// <summary>
        /// Deletes the items together with their descendants and returns the removed mappings.
        /// </summary>
        List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<DashboardHierarchyItem> items);
    }
}
