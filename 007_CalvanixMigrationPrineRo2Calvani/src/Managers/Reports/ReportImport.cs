using System.Collections.Generic;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Managers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Reports;
using PrineRo.Entities;
using PrineRo.Models.Models.Assets;
using PrineRo.Common.Global.Logging;
using PrineRo.Common.Helpers;
using PrineRo.Models.Models.Environments;
using PrineRo.Models.Models.Report;
using PrineRo.Models.Models.RunSchedules;
using PrineRo.Common.Extensions;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;


namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Reports
{
    /// <summary>
    /// Thin entry point for report migration that leaves conversion to ReportsMapper and storage to
    /// ReportUnitOfWork.
    /// </summary>
    internal static class ReportImport
    {
        #region Public Methods

        public static void Insert(IDBWorkContext context, ReportFullInfo info)
        {
                ReportUnitOfWork.Insert(info, context);
        }

        /// <summary>
        /// Needs the schedule mapping from the schedules import, so reports must be migrated after
        /// schedules.
        /// </summary>
        public static ReportFullInfo GetImportData(ReportM report, List<EnvironmentHierarchyMap> mapEnvironments, List<ProjectHierarchyMap> mapCases, List<ProjectHierarchyMap> mapProjects, List<ScheduleHierarchyMap> mapRunSchedules)
        {
            return ReportsMapper.Map(report, mapEnvironments, mapCases, mapProjects, mapRunSchedules);
        }

        #endregion
    }
}
