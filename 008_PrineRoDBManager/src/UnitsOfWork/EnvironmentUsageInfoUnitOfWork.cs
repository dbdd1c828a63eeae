using System;
using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class EnvironmentUsageInfoUnitOfWork
    {
        public static void Insert(EnvironmentUsageInfo environmentUsageInfo, IDBSession session)
        {
            Insert(new List<EnvironmentUsageInfo> { environmentUsageInfo }, session);
        }

        public static void Insert(List<EnvironmentUsageInfo> environmentUsageInfos, IDBSession session)
        {
            var manager = DBContainer.GetManager<IEnvironmentUsageInfoEntityManager>(session);
            manager.Insert(environmentUsageInfos);
        }

        public static List<EnvironmentUsageInfoItem> GetLastLimitedByEnvironmentId(int limit, Guid environmentId)
        {
            return DBSessionHelper
                .Main
                .Execute(
                    mainSession => DBSessionHelper.Users.Execute(
                        userSession => DBSessionHelper.Audit.Execute(
                            session =>
                            {
                                var scheduleManager = DBContainer.GetManager<IBaseEntityManager<ScheduleHierarchyItemMetadata>>(mainSession);
                                var userManager = DBContainer.GetManager<IBaseEntityManager<Entities.Licensing.User>>(userSession);
                                var environmentInfoItems = DBContainer.GetManager<IEnvironmentUsageInfoEntityManager>(session)
                                    .GetLastLimitedByEnvironmentId(limit, environmentId);
                                // Capacity is sized from limit, so limit must not be negative.
                                var infoItems = new List<EnvironmentUsageInfoItem>(limit);
                                foreach (var environmentInfoItem in environmentInfoItems)
                                {
                                    var record = new EnvironmentUsageInfoItem
                                    {
                                        Id = environmentInfoItem.Id,
                                        EnvironmentId = environmentInfoItem.EnvironmentId,
                                        ScheduleId = environmentInfoItem.ScheduleId,
                                        DateUsage = environmentInfoItem.DateUsage,
                                        UsageType = environmentInfoItem.UsageType
                                    };
                                    // An empty Guid is treated like a missing schedule and gets no
                                    // lookup.
                                    if (environmentInfoItem.ScheduleId.HasValue && environmentInfoItem.ScheduleId != Guid.Empty)
                                    {
                                        var schedule = scheduleManager.Get(environmentInfoItem.ScheduleId.Value);
                                        // A schedule that no longer exists leaves ScheduleName
                                        // null; temporary schedules get ". Temporary." appended to
                                        // the title.
                                        if (schedule != null)
                                            record.ScheduleName = schedule.Type == Entities.Enums.EnumAssetHierarchyType.TemporarySchedule
                                                ? schedule.Title + ". Temporary."
                                                : schedule.Title;
                                    }

                                    // Unlike ScheduleId, an empty Guid still triggers a lookup; an
                                    // unknown user yields a null UserName.
                                    if (environmentInfoItem.UserId.HasValue)
                                        record.UserName = userManager.Get(environmentInfoItem.UserId.Value)?.Title;
                                    infoItems.Add(record);
                                }
                                return infoItems;
                            })));
        }
    }
}
