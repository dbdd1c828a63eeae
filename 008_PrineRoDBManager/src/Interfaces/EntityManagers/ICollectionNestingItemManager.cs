using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface ICollectionNestingItemManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : CollectionNestingItem, new()
    {
        /// <summary>
        /// Returns the nesting items of one collection, or of several at once.
        /// </summary>
        List<T> GetByCollectionId(Guid collectionId);
        List<T> GetByCollectionIds(List<Guid> collectionIds);
    }
}
