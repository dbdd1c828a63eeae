using System;
using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Reads environment usage history from the audit database, not the main one.
    /// </summary>
    internal class EnvironmentUsageInfoEntityManager :
        AuditDBManager<EnvironmentUsageInfo>,
        IEnvironmentUsageInfoEntityManager
    {
        public EnvironmentUsageInfoEntityManager(IAuditDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Returns at most limit usage records of one environment, newest first by DateUsage. For
        /// example, limit 5 gives the five latest uses.
        /// </summary>
        public IEnumerable<EnvironmentUsageInfo> GetLastLimitedByEnvironmentId(int limit, Guid environmentId)
        {
            var selectCmd = $@"SELECT * FROM {nameof(EnvironmentUsageInfo)}
                             WHERE {nameof(EnvironmentUsageInfo.EnvironmentId)}='{environmentId}'
                             ORDER BY {nameof(EnvironmentUsageInfo.DateUsage)} 
                             DESC LIMIT {limit}";
            return Session.Query.Get<EnvironmentUsageInfo>(Session.Connection, selectCmd);
        }
    }
}
