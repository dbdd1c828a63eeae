using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.RevisionHistory.Abstraction;

namespace PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory
{
    /// <summary>
    /// The assets one unit of work changed, per kind, stamped with the moment the work began (UTC
    /// ticks).
    /// </summary>
    public class RevisionHistoryInfo : IRevisionHistoryInfo
    {
        private readonly Dictionary<RevisionHistoryInfoType, HashSet<Guid>> affected = new Dictionary<RevisionHistoryInfoType, HashSet<Guid>>();

        /// <summary>
        /// Set when the instance is created, not when assets are added.
        /// </summary>
        public long TimeStamp { get; set; } = DateTime.UtcNow.Ticks;

        public void AddAffected(RevisionHistoryInfoType type, Guid id)
        {
            AddAffected(type, new[] { id });
        }

        public void AddAffected(RevisionHistoryInfoType type, IEnumerable<Guid> ids)
        {
            // Null means there is nothing to record, and no set is created for the type.
            if (ids == null)
            {
                return;
            }
            if (!affected.TryGetValue(type, out var set))
            {
                set = new HashSet<Guid>();
                affected.Add(type, set);
            }
            // The set drops duplicates, so an id added twice is recorded once.
            set.UnionWith(ids);
        }

        public void AddAffected<T>(RevisionHistoryInfoType type, IEnumerable<T> assets) where T : IBaseAsset
        {
            AddAffected(type, assets?.Select(e => e.Id));
        }

        public List<Guid> Get(RevisionHistoryInfoType type)
        {
            // Returns a copy, so editing it leaves the record unchanged. A type never added gives
            // an empty list.
            return affected.TryGetValue(type, out var set) ? set.ToList() : new List<Guid>();
        }

        public bool Any()
        {
            // A type added with an empty ids list has a set but does not count.
            return affected.Values.Any(e => e.Any());
        }
    }
}
