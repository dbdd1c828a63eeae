using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IBaseEntityManager<T> : IBaseDBSessionManager where T : IBaseAsset, new()
    {
        T Get(Guid id);

        /// <summary>
        /// Fetches many entities in one call; ids that are not found are not returned.
        /// </summary>
        IEnumerable<T> Get(List<Guid> ids);

        IEnumerable<T> Get();

        void Insert(T entity);

        void Insert(List<T> entity);

        /// <summary>
        /// Inserts the entity, or replaces the row that has the same id.
        /// </summary>
        void InsertOrReplace(T entity);

        void Update(T entity);

        void Delete(T entity);

        void Delete(List<T> entity);
    }
}
