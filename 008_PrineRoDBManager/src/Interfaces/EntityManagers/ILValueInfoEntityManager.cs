using System;
using System.Collections.Generic;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for value info entities of type T, fetched in bulk by id.
    /// </summary>
    internal interface ILValueInfoEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : LInfoValueEntity, new()
    {
        List<T> GetByValueInfoIds(List<Guid> ids);
    }
}
