using System;
using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class SortUnitOfWork
    {
        /// <summary>
        /// Resolves the sort manager from the context's session and returns its result, a list of
        /// Guid pairs, unchanged.
        /// </summary>
        public static List<(Guid, Guid?)> Sort<T>(T asset, IDBWorkContext context, Guid? siblingBeforeId, Guid? oldPreviousId = null)
            where T : IBaseAssetHierarchy, new()
        {
            var sortManager = DBContainer.GetManager<ISortManager>(context.DBSession);
            return sortManager.Sort(asset, siblingBeforeId, oldPreviousId);
        }
    }
}
