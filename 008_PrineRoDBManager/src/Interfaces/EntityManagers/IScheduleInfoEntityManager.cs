using System;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for schedule info, with flags choosing whether temporary and deleted schedules
    /// are included.
    /// </summary>
    internal interface IScheduleInfoEntityManager : IBaseEntityManager<ScheduleInfo>, IBaseDBSessionManager
    {
        ScheduleInfo[] GetScheduleInfosByEnvironmentInfoId(Guid environmentInfoId, bool includeTempSchedules, bool includeDeleted);

        ScheduleInfo[] GetNonTemporaryScheduleInfos(bool includeDeleted);
    }
}
