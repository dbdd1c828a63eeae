using System;
using System.Collections.Generic;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Revision data access for entities, where a state is selected by entity id and a time stamp.
    /// </summary>
    public interface IRevisionHistoryDBEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : RevisionHistoryEntity, new()
    {
        /// <summary>
        /// Returns the revision of the entity for the given time stamp; the preview is loaded only
        /// when includePreview is true.
        /// </summary>
        T GetRevisionEntity(Guid id, long timeStamp, bool includePreview = false);

        List<T> GetRevisionEntity(List<Guid> ids, long timeStamp, bool includePreview = false);
        /// <summary>
        /// Returns the newest stored revision of the entity, typed as the base revision class.
        /// </summary>
        RevisionHistoryEntity GetLastVersion(Guid entityId);
        IEnumerable<RevisionHistoryEntity> GetLastVersions(Guid[] entityId);

        List<T> GetByEntityId(Guid flowId);
        /// <summary>
        /// Returns the subset of the given entity ids that have stored revisions.
        /// </summary>
        List<Guid> GetFoundedEntityIds(List<Guid> entityIds);
    }
}
