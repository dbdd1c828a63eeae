using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for assets linked to a schedule, read, limited or deleted per schedule.
    /// </summary>
    public interface IScheduleEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager
        where T: BaseAsset, new()
    {
        /// <summary>
        /// Limit caps the number of rows; a null limit places no cap.
        /// </summary>
        List<T> GetLimited(Guid scheduleId, int? limit);
        List<T> GetByScheduleId(Guid scheduleId);
        List<T> GetByScheduleAssetId(Guid scheduleId);
        void DeleteByScheduleId(Guid scheduleId);
        void DeleteByScheduleAssetId(Guid scheduleId);
        List<ScheduleHierarchy> GetByEnvironmentId(Guid environmentId);
    }
}
