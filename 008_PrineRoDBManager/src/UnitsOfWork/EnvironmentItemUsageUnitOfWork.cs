using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Environments;
using Calvanix.Models.Models.UsingConfirmation;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class EnvironmentItemUsageUnitOfWork
    {
        /// <summary>
        /// Lists schedules, flows and reports that refer to the environment, each as an Id-to-title
        /// map.
        /// </summary>
        public static IAssetUsageInfo GetEnvironmentUsageInfo(EnvironmentHierarchy hierarchy, List<Guid> hierarchyIds)
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                // Schedules and reports are matched by the item and the given hierarchy Ids; flows
                // only by the item itself.
                var schedules = ScheduleUnitOfWork.GetSchedulesByEnvironment(session, hierarchy.Id, hierarchyIds)?.ToDictionary(x => x.Item1, x => x.Item2);
                var cases = FlowUnitOfWork.GetFlowsByEnvironment(session, hierarchy.Id)?.ToDictionary(x => x.Id, x => x.Title);
                // A null result from a lookup stays null in the dependency, and a duplicate Id
                // makes ToDictionary throw.
                var reports = ReportUnitOfWork.GetReportsByEnvironment(session, hierarchy.Id, hierarchyIds)?.ToDictionary(x => x.Item1, x => x.Item2);

                return new EnvironmentDependency
                {
                    Schedules = schedules,
                    Flows = cases,
                    Reports = reports
                };
            });
        }
    }
}
