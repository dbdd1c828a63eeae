using System;
using System.Collections.Generic;

namespace PrineRo.Entities.RevisionHistory.Abstraction
{
    /// <summary>
    /// Collects, per kind, the ids of the assets a unit of work changed, so a revision snapshot can be taken of them.
    /// </summary>
    public interface IRevisionHistoryInfo
    {
        long TimeStamp { get; }

        void AddAffected(RevisionHistoryInfoType type, Guid id);

        void AddAffected(RevisionHistoryInfoType type, IEnumerable<Guid> ids);

        void AddAffected<T>(RevisionHistoryInfoType type, IEnumerable<T> assets) where T : IBaseAsset;

        List<Guid> Get(RevisionHistoryInfoType type);

        bool Any();
    }
}
