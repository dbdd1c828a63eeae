using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.RevisionHistory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Manager for revision-history rows of T, where each EntityId has many rows distinguished by
    /// TimeStamp and Version.
    /// </summary>
    internal class RevisionHistoryDBEntityManager<T> : RevisionHistorySoftDeletableDBManager<T>,
        IRevisionHistoryDBEntityManager<T> where T : RevisionHistoryEntity, new()
    {
        public RevisionHistoryDBEntityManager(IRevisionHistoryDBSession session) : base(session)
        {

        }

        /// <summary>
        /// Returns the newest row of the entity at or before timeStamp, or null if none exists yet.
        /// </summary>
        public T GetRevisionEntity(Guid id,long timeStamp, bool includePreview = false)
        {
            var entity = Session.Query.Get<T>(Session.Connection,GetSelectQuery(id, timeStamp, includePreview));
            return entity?.FirstOrDefault();
        }

        /// <summary>
        /// Returns at most one row per id; ids with no row at or before timeStamp are absent from
        /// the result rather than null.
        /// </summary>
        public List<T> GetRevisionEntity(List<Guid> ids, long timeStamp, bool includePreview = false)
        {
            var entity = Session.Query.Get<T>(Session.Connection, GetSelectQuery(ids, timeStamp, includePreview));
            return entity?.ToList() ?? new List<T>();
        }

        /// <summary>
        /// Ignores timestamps and the preview filter, so a row with a negative version can be
        /// returned if it has the highest Version.
        /// </summary>
        public RevisionHistoryEntity GetLastVersion(Guid entityId)
        {
            var query = GetLastVersionsSelectQuery(entityId);
            return Session.Query.Get<RevisionHistoryEntity>(Session.Connection, query).FirstOrDefault();
        }

        public IEnumerable<RevisionHistoryEntity> GetLastVersions(Guid[] entityId)
        {
            return Session.Query.Get<RevisionHistoryEntity>(Session.Connection, GetLastVersionsSelectQuery(entityId));
        }

        /// <summary>
        /// Returns only non-preview, non-deleted rows, highest Version first.
        /// </summary>
        public List<T> GetByEntityId(Guid id)
        {
            var entity = Session.Query.Get<T>(Session.Connection, GetSelectQuery(id));
            return entity?.ToList();
        }

        /// <summary>
        /// Returns which of the given entity ids have at least one row in the table; an empty input
        /// skips the query, since "IN ()" is not valid SQL.
        /// </summary>
        public List<Guid> GetFoundedEntityIds(List<Guid> entityIds)
        {
            if (!entityIds.Any())
                return new List<Guid>();

            var idsToLook = GetStrList(entityIds);

            var queryToGetFounded = $@"SELECT DISTINCT EntityId FROM {typeof(T).Name}
                             WHERE EntityId IN ({idsToLook})";

            // Only EntityId is selected, so the other properties of the materialized T objects
            // stay at their defaults.
            return Session.Query.Get<T>(Session.Connection, queryToGetFounded)?.Select(e => ((RevisionHistoryEntity) e).EntityId).ToList() ?? new List<Guid>();
        }

        private string GetSelectQuery(Guid id, long timeStamp, bool includePreview)
        {
            // A Version of -1 or lower marks a preview row; it is excluded unless includePreview
            // is set.
            if (!includePreview)
            {
                // Sorting by TimeStamp descending with LIMIT 1 picks the latest row not after
                // timeStamp, e.g. stamps 10, 20, 30 with timeStamp 25 give the row at 20.
                return $@"{selectCommand} WHERE {nameof(RevisionHistoryEntity.EntityId)} = '{id}' 
                                     AND {nameof(RevisionHistoryEntity.TimeStamp)} <= {timeStamp} 
                                     AND {nameof(RevisionHistoryEntity.Version)} > -1 
                                     ORDER BY {nameof(RevisionHistoryEntity.TimeStamp)} DESC LIMIT 1";
            }
            return $@"{selectCommand} WHERE {nameof(RevisionHistoryEntity.EntityId)} = '{id}' 
                                     AND {nameof(RevisionHistoryEntity.TimeStamp)} <= {timeStamp} 
                                     ORDER BY {nameof(RevisionHistoryEntity.TimeStamp)} DESC LIMIT 1";
        }

        private string GetSelectQuery(List<Guid> entityIds, long timeStamp, bool includePreview)
        {
            var ids = GetStrList(entityIds);

            if (!includePreview)
            {
                // Relies on SQLite filling the bare columns of a grouped row from the row holding
                // the MAX aggregate, so each EntityId yields its latest row in range.
                return $@"{selectCommand} WHERE {nameof(RevisionHistoryEntity.EntityId)} in ({ids}) 
                                     AND {nameof(RevisionHistoryEntity.TimeStamp)} <= {timeStamp} 
                                     AND {nameof(RevisionHistoryEntity.Version)} > -1 
                                     Group by {nameof(RevisionHistoryEntity.EntityId)} Having MAX({nameof(RevisionHistoryEntity.TimeStamp)});";
            }

            return $@"{selectCommand} WHERE {nameof(RevisionHistoryEntity.EntityId)} in ({ids}) 
                                     AND {nameof(RevisionHistoryEntity.TimeStamp)} <= {timeStamp} 
                                     Group by {nameof(RevisionHistoryEntity.EntityId)} Having MAX({nameof(RevisionHistoryEntity.TimeStamp)});";
        }

        private string GetSelectQuery(Guid id)
        {
            return $@"{selectCommand} WHERE {nameof(RevisionHistoryEntity.Version)} > -1 
                                      AND {nameof(RevisionHistoryEntity.IsDeleted)} <> 1  
                                      AND {nameof(RevisionHistoryEntity.EntityId)} = '{id}'
                                      ORDER BY {nameof(RevisionHistoryEntity.Version)} DESC";
        }

        private string GetLastVersionsSelectQuery(Guid entityId)
        {
            return $@"{selectCommand} WHERE {nameof(RevisionHistoryEntity.EntityId)} = '{entityId}' 
                                     ORDER BY {nameof(RevisionHistoryEntity.Version)} DESC LIMIT 1";
        }

        private string GetLastVersionsSelectQuery(Guid[] entityIds)
        {
            var ids = GetStrList(entityIds);

            // Uses the same SQLite bare-column rule as above, so each EntityId yields its
            // highest-Version row.
            return $@"{selectCommand} WHERE EntityId IN ({ids}) 
                                      Group by EntityId 
                                      Having MAX(Version);";
        }

        protected string GetStrList(IList<Guid> ids)
        {
            // Turns ids into a quoted SQL list, e.g. two ids become "'a', 'b'"; an empty list
            // gives an empty string.
            return string.Join(", ", ids.Select(guid => $"'{guid}'"));
        }

        /// <summary>
        /// Each closed generic type T gets its own static value, so the table name always matches
        /// T.
        /// </summary>
        protected static string selectCommand = $"SELECT * FROM {typeof(T).Name}";
    }


    internal class RevisionHistoryDBEntityItemManager<T> : RevisionHistoryDBManager<T>, 
                                                    IRevisionHistoryDBEntityItemManager<T> 
                                                    where T : RevisionHistoryEntityItem, new()
    {
        public RevisionHistoryDBEntityItemManager(IRevisionHistoryDBSession session) : base(session)
        {

        }

        public List<T> GetRevisionEntity(Guid revisionId)
        {
            var entity = Session.Query.Get<T>(Session.Connection, GetSelectQuery(revisionId));
            return entity?.ToList();
        }

        /// <summary>
        /// A single id uses the equality query instead of IN; an empty list builds "IN ()" and is
        /// not guarded.
        /// </summary>
        public List<T> GetRevisionEntity(List<Guid> revisionIds)
        {
            var query = revisionIds.Count == 1 ? GetSelectQuery(revisionIds[0]): GetSelectRangeQuery(revisionIds);
            var entity = Session.Query.Get<T>(Session.Connection, query);
            return entity?.ToList();
        }

        private string GetSelectRangeQuery(List<Guid> ids)
        {
            var command = CommandRegistry.Instance.GetCommand(typeof(T).Name, CommandType.SelectAll);
            return $"{command} WHERE RevisionHistoryId in ({string.Join(",", ids.Select(e => $"'{e}'"))})";
        }

        private string GetSelectQuery(Guid revisionId)
        {
            var command = CommandRegistry.Instance.GetCommand(typeof(T).Name, CommandType.SelectAll);
            return $"{command} WHERE {nameof(RevisionHistoryEntityItem.RevisionHistoryId)} = '{revisionId}'";
        }
    }

    internal class RevisionHistoryInfoManager : RevisionHistoryDBManager<RevisionInfo>, 
                                                IRevisionHistoryInfoManager
    {
        public RevisionHistoryInfoManager(IRevisionHistoryDBSession session) : base(session)
        {
        }

        public List<RevisionInfo> GetByTimeStamp(List<Int64> timeStamp)
        {
            var entity = Session.Query.Get<RevisionInfo>(Session.Connection, GetSelectQuery(timeStamp));
            return entity?.ToList();
        }

        private string GetSelectQuery(List<Int64> timeStamp)
        {
            var ids = string.Join(", ", timeStamp.Select(e => $"{e}"));
            // Timestamps are numbers, so they go into the IN list without quotes.
            return CommandRegistry.Instance.GetCommand(typeof(RevisionInfo).Name, CommandType.SelectAll) + $" WHERE TimeStamp in ({ids})  ";
        }
    }
}
