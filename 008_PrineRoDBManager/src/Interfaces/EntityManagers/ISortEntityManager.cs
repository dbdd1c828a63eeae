using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for sort order records, where each record points to its previous sibling.
    /// </summary>
    public interface ISortEntityManager<T>: IBaseEntityManager<T>, IBaseDBSessionManager where T : SortOrder, new()
    {
        T UpdateNextEntitySortOrder(T entity);

        List<T> UpdateNextEntitiesSortOrder(List<T> entities);
        
        /// <summary>
        /// Inserts the record and shifts the following sibling to point at it; getByParentAction
        /// supplies the siblings under a parent id.
        /// </summary>
        T InsertAndMoveNext<THierarchy>(T sortEntity, THierarchy hierarchy, Func<Guid, IList<THierarchy>> getByParentAction) where THierarchy : IAssetHierarchy, new();
    }
}
