using System;
using System.Collections.Generic;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IEnvironmentUsageInfoEntityManager : IBaseEntityManager<EnvironmentUsageInfo>
    {
        /// <summary>
        /// Returns at most limit recent usages of one environment.
        /// </summary>
        IEnumerable<EnvironmentUsageInfo> GetLastLimitedByEnvironmentId(int limit, Guid environmentId);
    }
}
