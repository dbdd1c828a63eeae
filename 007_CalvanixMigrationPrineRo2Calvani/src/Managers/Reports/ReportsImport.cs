using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.Common.Extensions;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.Reports;
using PrineRo.Models.Models.Report;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Entities;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Reports
{
    internal class ReportsImport
    {
        #region Private fields

        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        #endregion

        #region Private methods

        public static List<(ReportFullInfo, ReportM)> BuildImportData(
            List<EnvironmentHierarchyMap> mapEnvironments,
            List<ProjectHierarchyMap> mapCases,
            List<ProjectHierarchyMap> mapProjects,
            List<ScheduleHierarchyMap> mapRunSchedules)
        {
            var reports = new List<(ReportFullInfo, ReportM)>();
            foreach (var filepath in IOHelper.EnumerateGlobalAssetFiles(ImportDataTypes.ReportType))
            {
                try
                {
                    var reportData = BuildImportData(filepath, mapEnvironments, mapCases, mapProjects, mapRunSchedules);
                    // A file that does not load as a report model returns a null pair and is left
                    // out.
                    if (reportData.Item1 != null)
                    {
                        reports.Add(reportData);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, $"Could not build report data from file:'{filepath}'");
                }
            }
            return reports;
        }

        private static (ReportFullInfo, ReportM) BuildImportData(string filepath,
            List<EnvironmentHierarchyMap> mapEnvironments,
            List<ProjectHierarchyMap> mapCases,
            List<ProjectHierarchyMap> mapProjects,
            List<ScheduleHierarchyMap> mapRunSchedules)
        {
            var model = ImportDataLoader
                .PrepareAsset(
                true,
                ImportDataTypes.ReportType, 
                filepath)
                .Item2 as ReportM;
            if (model == null)
            {
                return (null, null);
            }
            return (ReportImport.GetImportData(model, mapEnvironments, mapCases, mapProjects, mapRunSchedules),
                model);
        }

        public static void Insert(
            IDBWorkContext context, 
            List<ReportFullInfo> reports)
        {
            reports.ForEach(b => ReportImport.Insert(context, b));
        }

        #endregion

        #region Public methods

        public static void Run(
            List<EnvironmentHierarchyMap> mapEnvironments, 
            List<ProjectHierarchyMap> mapCases, 
            List<ProjectHierarchyMap> mapProjects, 
            List<ScheduleHierarchyMap> mapRunSchedules)
        {
            var data = BuildImportData(mapEnvironments, mapCases, mapProjects, mapRunSchedules);
            DBSessionHelper
                .Main
                .ExecuteSafe(
                    session =>
                    {
                        // Reports are inserted in ascending SortOrder of their source models. A
                        // failure throws a DbException from the error callback.
                        Insert(DBWorkContext.Create(session, AuthorizedControllerMessageContexts.Migration), 
                            data.OrderBy(b => b.Item2.SortOrder).Select(b => b.Item1).ToList());
                    },
                    e =>
                    {
                        throw new PrineRo.DB.Manager.Exceptions.DbException("Error occurred during reports migration.", e);
                    });
            // The parsed report data can be large, so the reference is dropped and a collection
            // forced before the next migration step.
            data = null;
            GC.Collect();
        }

        #endregion
    }
}
