using System;
using System.Collections.Generic;
using PrineRo.Entities.Enums;
using PrineRo.Entities;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IEnvironmentInfoManager<T> : IBaseEntityManager<T> where T : EnvironmentInfo, new()
    {
        /// <summary>
        /// Counts the enabled environments of one connection type only.
        /// </summary>
        int GetEnabledEnvironmentsCount(EnvironmentConnectionType connectionType);

        /// <summary>
        /// A null connection type applies no type filter.
        /// </summary>
        List<EnvironmentHierarchy> GetDisabledEnvironments(EnvironmentConnectionType? connectionType = null);
        List<EnvironmentHierarchy> GetEnabledEnvironments(EnvironmentConnectionType? connectionType = null);

        /// <summary>
        /// includeDeleted controls whether deleted environments are returned as well.
        /// </summary>
        EnvironmentInfo[] GetEnvironmentInfosByScheduleInfoId(Guid scheduleInfoId, bool includeDeleted);
    }
}
