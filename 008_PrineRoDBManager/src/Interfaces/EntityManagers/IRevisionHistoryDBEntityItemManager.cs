using System;
using System.Collections.Generic;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for the entity items recorded under a revision, read by one or many revision
    /// ids.
    /// </summary>
    internal interface IRevisionHistoryDBEntityItemManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : RevisionHistoryEntityItem, new()
    {
        List<T> GetRevisionEntity(Guid revisionId);
        List<T> GetRevisionEntity(List<Guid> revisionIds);
    }
}
