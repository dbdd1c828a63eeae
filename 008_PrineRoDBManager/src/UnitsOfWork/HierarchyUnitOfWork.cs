using System;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Stateless entry points; each call resolves the hierarchy manager for the given session, so
    /// results follow that session's connection and transaction.
    /// </summary>
    public static class HierarchyUnitOfWork
    {
        public static THierarchy GetHierarchyItem<THierarchy>(
            Guid hierarchyItemId,
            IDBSession dbSession)
            where THierarchy : IBaseAssetHierarchy, new() =>
            DBContainer.GetManager<IHierarchyEntityManager<THierarchy>>(dbSession).Get(hierarchyItemId);

        /// <summary>
        /// Returns the first node matching the metadata identifier; which node counts as first is
        /// decided by the manager.
        /// </summary>
        public static THierarchy GetFirstByMetadataIdHierarchyItem<THierarchy>(
            Guid hierarchyMetadataId,
            IDBSession dbSession)
            where THierarchy : IBaseAssetHierarchy, new() =>
            DBContainer.GetManager<IHierarchyEntityManager<THierarchy>>(dbSession).GetFirstByMetadataId(hierarchyMetadataId);
    }
}
