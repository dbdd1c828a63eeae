using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IAutomationRunEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : BaseAsset, new()
    {
        /// <summary>
        /// Returns the runs started by one schedule.
        /// </summary>
        List<T> GetRunsByScheduleId(Guid scheduleId);
    }
}
