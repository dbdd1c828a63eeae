using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Reports;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Report tree data access, adding lookup by environment and cascading delete.
    /// </summary>
    public interface IReportHierarchyEntityManager : IHierarchyEntityManager<ReportHierarchy>
    {
        List<ReportHierarchy> GetReportsByEnvironmentId(Guid hierarchyId);
        /// <summary>
        /// Deletes the given items together with their children and returns the mappings of what
        /// was removed.
        /// </summary>
        List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<ReportHierarchy> items);
    }
}
