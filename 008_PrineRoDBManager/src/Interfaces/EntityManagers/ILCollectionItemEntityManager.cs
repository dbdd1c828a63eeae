using System;
using System.Collections.Generic;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for items of a collection, reachable through their collection or their image.
    /// </summary>
    internal interface ILCollectionItemEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : LCollectionItemEntity, new()
    {
        List<T> GetByCollectionIds(List<Guid> collectionIds);
        List<T> GetByImageIds(List<Guid> imageIds);
    }
}
