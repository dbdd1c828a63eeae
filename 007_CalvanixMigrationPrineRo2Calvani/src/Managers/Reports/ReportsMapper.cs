using System;
using System.Collections.Generic;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Common.Helpers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Reports;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Report;
using PrineRo.Entities;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Reporting = PrineRo.Entities.Reports;
using PrineRo.Models.Models.Environments;
using PrineRo.Models.Models.RunSchedules;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Reports
{
    internal static class ReportsMapper
    {
        #region Internal Methods

        /// <summary>
        /// Builds the stored report. Filter references to environments, cases, projects and
        /// schedules are translated into their new hierarchy ids through the given maps.
        /// </summary>
        internal static ReportFullInfo Map(ReportM model, List<EnvironmentHierarchyMap> mapEnvironments, List<ProjectHierarchyMap> mapCases, List<ProjectHierarchyMap> mapProjects, List<ScheduleHierarchyMap> mapRunSchedules)
        {
            var info = new ReportFullInfo();

            info.Id = model.Id;
            info.Title = model.Title;
            info.Description = model.Description;
            // The type is always set to Report whatever the source says, because this mapper
            // handles only reports.
            info.Type = EnumAssetHierarchyType.Report;
            info.DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset());
            info.DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset());

            // Filters and groups are converted together because groups refer to the filters.
            info.SetFilter(model.Filters, model.Groups, mapEnvironments, mapCases, mapProjects, mapRunSchedules);

            return info;
        }

        #endregion
    }
}
