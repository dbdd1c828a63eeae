using System.Collections.Generic;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Models.Models.RunSchedules;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Dashboards;
using PrineRo.Entities.Schedules;
using PrineRo.Base.DB;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Schedules
{
    /// <summary>
    /// Converts old run schedules into schedule records and places each under the root folder.
    /// </summary>
    internal static class ScheduleImport
    {
        #region Public Methods

        public static (ScheduleFullInfo info, ScheduleHierarchy hierarchy) GetImportData(RunScheduleM model,
            List<EnvironmentHierarchyMap> mapEnvironments,
            List<ProjectHierarchyMap> mapCases = null,
            List<ProjectHierarchyMap> mapProjects = null)
        {
            var info = SchedulesMapper.Map(model, mapEnvironments, mapCases, mapProjects);
            // Every imported schedule is placed directly in the root folder.
            var hierarchyItem = ScheduleUnitOfWork.CreateHierarchyItem(info, GlobalConstants.RootFolderId);
            return (info, hierarchyItem);
        }

        private static void Insert(IDBWorkContext context, ScheduleFullInfo info, ScheduleHierarchy hierarchyItem)
        {
            ScheduleUnitOfWork.Insert(context, info, hierarchyItem);
        }

        internal static void Insert(IDBWorkContext context, List<ScheduleHierarchySortOrder> sortObjects)
        {
            ScheduleUnitOfWork.Insert(context.DBSession, sortObjects);
        }

        /// <summary>
        /// Schedules are inserted one at a time in list order within the caller's work context; an
        /// empty list does nothing.
        /// </summary>
        public static void Insert(IDBWorkContext context, List<(ScheduleFullInfo info, ScheduleHierarchy hierarchyItem)> schedules)
        {
            schedules
                .ForEach(b => ScheduleImport.Insert(context, b.info, b.hierarchyItem));
        }

        #endregion Public Methods
    }
}
