using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Schedules;
using PrineRo.Entities.Environments;
using System;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal class ScheduleInfoEntityManager : MainDBSoftDeletableEntityManager<ScheduleInfo>, IScheduleInfoEntityManager
    {
        protected static readonly string scheduleInfo = nameof(ScheduleInfo);
        protected static readonly string scheduleInfoId = nameof(ScheduleInfo.Id);

        protected static readonly string scheduleEnvironment = nameof(ScheduleEnvironment);
        protected static readonly string scheduleEnvironmentScheduleId = nameof(ScheduleEnvironment.AssetId);
        protected static readonly string scheduleEnvironmentEnvironmentHierarchyId = nameof(ScheduleEnvironment.HierarchyId);

        protected static readonly string environmentHierarchy = nameof(EnvironmentHierarchy);
        protected static readonly string environmentHierarchyId = nameof(EnvironmentHierarchy.Id);
        protected static readonly string environmentHierarchyMetadataId = nameof(EnvironmentHierarchy.MetadataId);

        protected static readonly string scheduleMetadata = nameof(ScheduleHierarchyItemMetadata);
        protected static readonly string scheduleMetadataId = nameof(ScheduleHierarchyItemMetadata.Id);
        protected static readonly string scheduleMetadataTitle = nameof(ScheduleHierarchyItemMetadata.Title);

        protected static readonly string scheduleMetadataType = nameof(ScheduleHierarchyItemMetadata.Type);
        protected static readonly string scheduleMetadataDescription = nameof(ScheduleHierarchyItemMetadata.Description);

        protected static readonly string scheduleHierarchy = nameof(ScheduleHierarchy);
        protected static readonly string scheduleHierarchyMetadataId = nameof(ScheduleHierarchy.MetadataId);
        protected static readonly string scheduleHierarchyDateCreation = nameof(ScheduleHierarchy.DateCreation);
        protected static readonly string scheduleHierarchyDateModify = nameof(ScheduleHierarchy.DateModify);

        /// <summary>
        /// LEFT JOINs keep schedules that have no metadata or hierarchy row; their title, type and
        /// dates stay empty.
        /// </summary>
        private static readonly string GetScheduleInfoScript = $@"SELECT shi.*,shm.{scheduleMetadataTitle},shm.{scheduleMetadataType}, shm.{scheduleMetadataDescription}, shh.{scheduleHierarchyDateCreation},shh.{scheduleHierarchyDateModify} 
                FROM {scheduleInfo} AS shi 
                LEFT JOIN {scheduleMetadata} AS shm ON shm.{scheduleMetadataId} = shi.{scheduleInfoId}
                LEFT JOIN {scheduleHierarchy} AS shh ON shi.{scheduleInfoId} = shh.{scheduleHierarchyMetadataId}";

        /// <summary>
        /// Matches only the regular schedule type; any other type, temporary ones among them, fails
        /// this test.
        /// </summary>
        private static readonly string NonTemporaryScheduleScriptCondition = $"shm.{scheduleMetadataType} = {(int)ScheduleItemType.Schedule}";
        /// <summary>
        /// Starts with " AND", so it can only be appended after a WHERE clause.
        /// </summary>
        private static readonly string ExcludeDeletedScheduleScriptCondition = $" AND shi.{ExcludeDeletedConditionScript}";


        public ScheduleInfoEntityManager(IMainDBSession session) : base(session)
        {

        }

        public ScheduleInfo[] GetScheduleInfosByEnvironmentInfoId(Guid environmentInfoId, bool includeTempSchedules, bool includeDeleted)
        {
            var query = GetScheduleInfosByEnvironmentInfoIdScript(environmentInfoId, includeTempSchedules, includeDeleted);
            var result = Session.Query.Get<ScheduleInfo>(Session.Connection, query);

            return result?.ToArray() ?? new ScheduleInfo[0];
        }

        private string GetScheduleInfosByEnvironmentInfoIdScript(Guid environmentInfoId, bool includeTempSchedules, bool includeDeleted)
        {
            // When temporary schedules are excluded, the type test also drops schedules without
            // metadata, because a NULL type never compares equal.
            var nonTempCondition = includeTempSchedules ? string.Empty : " AND " + NonTemporaryScheduleScriptCondition;
            var deletedCondition = includeDeleted ? string.Empty : ExcludeDeletedScheduleScriptCondition;

            // The filter uses the environment's metadata id and not its hierarchy id, so the
            // caller passes the environment info id.
            var script = $@"{GetScheduleInfoScript}
                JOIN {scheduleEnvironment} AS se ON shi.{scheduleInfoId} = se.{scheduleEnvironmentScheduleId}
                JOIN {environmentHierarchy} AS eh ON se.{scheduleEnvironmentEnvironmentHierarchyId} = eh.{environmentHierarchyId}
                WHERE eh.{environmentHierarchyMetadataId} = '{environmentInfoId}'{nonTempCondition}{deletedCondition}";

            return script;
        }

        public ScheduleInfo[] GetNonTemporaryScheduleInfos(bool includeDeleted)
        {
            var query = GetNonTemporaryScheduleInfosScript(includeDeleted);

            var result = Session.Query.Get<ScheduleInfo>(Session.Connection, query);

            return result?.ToArray() ?? new ScheduleInfo[0];
        }

        private string GetNonTemporaryScheduleInfosScript(bool includeDeleted)
        {
            var deletedCondition = includeDeleted ? string.Empty : ExcludeDeletedScheduleScriptCondition;

            return GetScheduleInfoScript + " WHERE " + NonTemporaryScheduleScriptCondition + deletedCondition;
        }
    }
}
