using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Soft-deletable manager for environment info. Its queries join EnvironmentInfo with
    /// EnvironmentHierarchyItemMetadata by the shared Id, and every query except the opt-in one
    /// skips deleted rows.
    /// </summary>
    internal class EnvironmentInfoManager<T> :
        BaseDBSoftDeletableEntityManager<T>,
        IEnvironmentInfoManager<T> where T : EnvironmentInfo, new()
    {
        public EnvironmentInfoManager(IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Counts environments of one connection type that are neither deleted nor disabled. The
        /// enum's integer value is inlined, so the column holds the numeric form.
        /// </summary>
        public int GetEnabledEnvironmentsCount(EnvironmentConnectionType connectionType)
        {
            // IsDeleted and IsDisabled are tested with "<> 1", so any value other than 1 counts as
            // not deleted or enabled. This runs in the session transaction, so uncommitted changes
            // in it are counted.
            return Session.Query.ExecuteScalar<int>(Session.Connection,

                $@"SELECT COUNT(*) FROM {nameof(EnvironmentHierarchyItemMetadata)} 
                JOIN {nameof(EnvironmentInfo)} ON EnvironmentHierarchyItemMetadata.Id = EnvironmentInfo.Id
                WHERE {nameof(EnvironmentHierarchyItemMetadata.ConnectionType)} = {(int)connectionType} AND {nameof(EnvironmentInfo.IsDeleted)} <> 1 AND {nameof(EnvironmentInfo.IsDisabled)} <> 1;",
                transaction: Session.Transaction);
        }
        /// <summary>
        /// Returns metadata rows of disabled, non-deleted environments. A null connection type
        /// means every type.
        /// </summary>
        public List<EnvironmentHierarchy> GetDisabledEnvironments(EnvironmentConnectionType? connectionType = null)
        {
            var res = Session.Query.Get<EnvironmentHierarchy>(Session.Connection,
                GetEnvironmentsByDisabledScrip(true, connectionType));
            return res?.ToList();
        }

        /// <summary>
        /// Returns metadata rows of enabled, non-deleted environments. The enabled test is
        /// IsDisabled = 0, so values other than 0 and 1 fall in neither list.
        /// </summary>
        public List<EnvironmentHierarchy> GetEnabledEnvironments(EnvironmentConnectionType? connectionType = null)
        {
            var res = Session.Query.Get<EnvironmentHierarchy>(Session.Connection,
                GetEnvironmentsByDisabledScrip(false, connectionType));
            return res?.ToList();
        }

        /// <summary>
        /// Builds the select used by the enabled and disabled lists. The connection type filter
        /// carries its own trailing AND, so it must come first in the WHERE clause. For a type with
        /// value 2 and isDisabled true the clause reads "metadata.ConnectionType = 2 AND
        /// info.IsDeleted &lt;&gt; 1 AND info.IsDisabled = 1".
        /// </summary>
        private string GetEnvironmentsByDisabledScrip(bool isDisabled, EnvironmentConnectionType? connectionType)
        {
            var isDisabledCriteria = isDisabled ? "1" : "0";
            var connectionTypeCriteria = connectionType.HasValue
                ? $"metadata.{nameof(EnvironmentHierarchyItemMetadata.ConnectionType)} = {(int)connectionType.Value} AND"
                : string.Empty;

            // Only the metadata columns are selected. Because of the LEFT JOIN, an info row with
            // no metadata still yields a row whose metadata columns are null.
            return $@"SELECT metadata.* FROM {typeof(EnvironmentInfo).Name} AS info
LEFT JOIN {typeof(EnvironmentHierarchyItemMetadata).Name} AS metadata ON metadata.Id = info.Id
WHERE {connectionTypeCriteria} info.IsDeleted <> 1 AND info.IsDisabled = {isDisabledCriteria};";
        }

        /// <summary>
        /// Returns the environment infos linked to one schedule through ScheduleEnvironment.
        /// Deleted ones are included only when includeDeleted is true.
        /// </summary>
        public EnvironmentInfo[] GetEnvironmentInfosByScheduleInfoId(Guid scheduleInfoId, bool includeDeleted)
        {
            var environmentInfosScript = GetEnvironmentInfosByScheduleInfoIdScript(scheduleInfoId, includeDeleted);
            var res = Session.Query.Get<EnvironmentInfo>(Session.Connection, environmentInfosScript);
            return res?.ToArray();
        }

        #region SQL

        /// <summary>
        /// Table and column names taken from entity names, so renaming an entity or property
        /// renames the SQL identifier too.
        /// </summary>
        protected static readonly string environmentInfo = nameof(EnvironmentInfo);
        protected static readonly string environmentInfoId = nameof(EnvironmentInfo.Id);
        protected static readonly string scheduleEnvironment = typeof(ScheduleEnvironment).Name;
        protected static readonly string scheduleEnvironmentScheduleId = nameof(ScheduleEnvironment.AssetId);
        protected static readonly string scheduleEnvironmentEnvironmentHierarchyId = nameof(ScheduleEnvironment.HierarchyId);
        protected static readonly string environmentHierarchy = typeof(EnvironmentHierarchy).Name;
        protected static readonly string environmentHierarchyId = nameof(EnvironmentHierarchy.Id);
        protected static readonly string environmentHierarchyMetadataId = nameof(EnvironmentHierarchy.MetadataId);
        protected static readonly string environmentDateCreation = nameof(EnvironmentInfo.DateCreation);
        protected static readonly string environmentDateModify = nameof(EnvironmentInfo.DateModify);
        protected static readonly string environmentMetadata = nameof(EnvironmentHierarchyItemMetadata);
        protected static readonly string environmentMetadataId = nameof(EnvironmentHierarchyItemMetadata.Id);

        /// <summary>
        /// Applies the base class's exclude-deleted condition to the "ei" alias. The leading " AND
        /// " lets it follow the schedule filter directly.
        /// </summary>
        private static readonly string ExcludeDeletedEnvironmentsScriptCondition =
            $" AND ei.{ExcludeDeletedConditionScript}";

        #endregion

        private string GetEnvironmentInfosByScheduleInfoIdScript(Guid scheduleInfoId, bool includeDeleted)
        {
            var excludeDeletedEnvironments = includeDeleted ? string.Empty : ExcludeDeletedEnvironmentsScriptCondition;
            // Dates come from the hierarchy row, not the info row. The plain JOIN on
            // ScheduleEnvironment drops infos with no hierarchy link, even though the earlier
            // joins are LEFT.
            return $@"SELECT ei.*,em.*,eh.{environmentDateCreation},eh.{environmentDateModify}
                FROM {environmentInfo} AS ei 
                LEFT JOIN {environmentMetadata} AS em ON em.{environmentMetadataId} = ei.{environmentInfoId}
                LEFT JOIN {environmentHierarchy} AS eh ON em.{environmentMetadataId} = eh.{environmentHierarchyMetadataId}
                JOIN {scheduleEnvironment} AS se ON eh.{environmentHierarchyId} = se.{scheduleEnvironmentEnvironmentHierarchyId}
                WHERE se.{scheduleEnvironmentScheduleId} = '{scheduleInfoId}'{excludeDeletedEnvironments}";
        }
    }
};
