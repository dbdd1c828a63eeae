using System;
using System.Collections.Generic;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.UIElements;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Data access for element items of type T, read by one block id or many.
    /// </summary>
    internal interface IElementItemEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : BaseAsset, IElementItemEntity, new ()
    {
        List<T> GetByBlockIds(List<Guid> elementIds);
        List<T> GetByBlockId(Guid elementId);
    }
}
