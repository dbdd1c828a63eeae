using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.AutomationRuns;
using PrineRo.Entities;
using PrineRo.Entities.API;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Schedules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Read helpers for the public API. Single-item lookups throw NotFound when the item is missing
    /// or soft-deleted.
    /// </summary>
    public static class ApiUnitOfWork
    {
        //Automation Runs
        public static List<Guid> GetRunItemsIdsByRunId(Guid runId)
        {
            // A null result from the manager becomes an empty list, so callers never get null.
            return DBSessionHelper.AutomationRun.Execute<List<Guid>>(session =>
                DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session).GetByAutomationRunId(runId)?.Select(e => e.Id).ToList() ?? new List<Guid>());
        }

        /// <summary>
        /// Returns the run item itself, not an id, and may be null when the flow has never run.
        /// </summary>
        public static AutomationRunItem GetLastRunIdByFlowId(Guid flowId)
        {
            return DBSessionHelper.AutomationRun.Execute<AutomationRunItem>(session =>
                DBContainer.GetManager<IAutomationRunItemEntityManager<AutomationRunItem>>(session).GetLastByFlowId(flowId));
        }

        public static List<AutomationRun> GetRunsByScheduleId(Guid scheduleId)
        {
            // A schedule with no runs yields an empty list rather than null.
            return DBSessionHelper.AutomationRun.Execute<List<AutomationRun>>(session =>
                DBContainer.GetManager<IAutomationRunEntityManager<AutomationRun>>(session).GetRunsByScheduleId(scheduleId) ?? new List<AutomationRun>());
        }

        public static List<AutomationRunItemKeyframeModel> GetRunItemsKeyFrames(Guid runItemId)
        {
            return AutomationRunItemUnitOfWork.GetKeyframesByAutomationRunItemId(runItemId);
        }


        //Schedules
        public static ScheduleApiInfo GetScheduleApiInfo(Guid scheduleId)
        {
            var scheduleInfo = CommonUnitOfWork.Get<ScheduleInfo>(scheduleId);
            if (IsNullOrDeleted(scheduleInfo))
            {
                throw new ControllerDbException(ControllerErrorCode.NotFound);
            }

            return GetScheduleApiInfo(scheduleInfo);
        }

        /// <summary>
        /// When temporary schedules are excluded they are left out at the query, not filtered
        /// afterwards.
        /// </summary>
        public static ScheduleApiInfo[] GetAllScheduleApiInfos(bool includeTempSchedules = true)
        {
            var schedules = includeTempSchedules ? CommonUnitOfWork.Get<ScheduleInfo>() : ScheduleUnitOfWork.GetNonTemporaryScheduleInfos();

            // No deleted check is made here, so whatever the query returns is reported.
            return schedules.Select(GetScheduleApiInfo).ToArray();
        }

        private static ScheduleApiInfo GetScheduleApiInfo(ScheduleInfo scheduleInfo)
        {
            var environments = EnvironmentUnitOfWork.GetEnvironmentInfosByScheduleInfoId(scheduleInfo.Id).ToArray();
            return ScheduleApiInfo.CreateScheduleApiInfo(scheduleInfo, environments);
        }

        //Environments
        public static EnvironmentApiInfo[] GetAllEnvironmentApiInfos(bool includeTempSchedules)
        {
            return EnvironmentUnitOfWork.GetAllEnvironmentInfos().Select(e => GetEnvironmentApiInfo(e, includeTempSchedules)).ToArray();
        }

        public static EnvironmentApiInfo[] GetEnvironmentApiInfos(List<Guid> ids, bool includeTempSchedules)
        {
            // NotFound is thrown only when the whole lookup returns null. Unknown ids are not
            // reported, and deleted items are dropped without an error.
            var environmentInfos = EnvironmentUnitOfWork.Get<EnvironmentInfo>(ids);
            if (environmentInfos == null)
            {
                throw new ControllerDbException(ControllerErrorCode.NotFound);
            }

            return environmentInfos.Where(ExcludeDeleted).Select(e => GetEnvironmentApiInfo(e, includeTempSchedules)).ToArray();
        }

        public static EnvironmentApiInfo GetEnvironmentApiInfo(Guid environmentId, bool includeTempSchedules)
        {
            var environmentInfo = EnvironmentUnitOfWork.Get<EnvironmentInfo>(environmentId);
            if (IsNullOrDeleted(environmentInfo))
            {
                throw new ControllerDbException(ControllerErrorCode.NotFound);
            }

            return GetEnvironmentApiInfo(environmentInfo, includeTempSchedules);
        }

        /// <summary>
        /// includeTempSchedules controls whether temporary schedules appear among the environment's
        /// schedules.
        /// </summary>
        private static EnvironmentApiInfo GetEnvironmentApiInfo(EnvironmentInfo environmentInfo, bool includeTempSchedules)
        {
            var schedules = ScheduleUnitOfWork.GetScheduleInfosByEnvironmentInfoId(environmentInfo.Id, includeTempSchedules).ToArray();
            return new EnvironmentApiInfo(environmentInfo, schedules);
        }

        private static bool ExcludeDeleted(SoftDeletableAsset asset) => !asset.IsDeleted;

        private static bool IsNullOrDeleted(SoftDeletableAsset asset) => asset == null || asset.IsDeleted;
    }
}
