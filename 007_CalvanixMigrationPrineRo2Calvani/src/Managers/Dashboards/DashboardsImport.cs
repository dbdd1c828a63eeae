using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Global.Logging;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.EditorMessages;
 using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.Models.Models.Dashboard;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Dashboards
{
    /// <summary>
    /// Imports dashboards.
    /// </summary>
    internal static class DashboardsImport
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Reads the files from the disk and returns as dasboards for mapping.
        /// </summary>
        /// <param name="mapEnvironments"></param>
        /// <param name="mapProjects"></param>
        /// <param name="mapRunSchedule"></param>
        /// <returns></returns>
        public static List<(
                  (DashboardHierarchyItem dashboard, List<WidgetFullInfo> widgets) importData,
                  DashboardM model)>
            BuildImportData(
                    List<EnvironmentHierarchyMap> mapEnvironments = null,
                    List<ProjectHierarchyMap> mapProjects = null,
                    List<ScheduleHierarchyMap> mapRunSchedule = null)
        {
            // Each entry pairs the mapped dashboard and widgets with the source model, so ordering
            // and the returned dictionary can still read model fields such as SortOrder.
            var result = new List<
                  ((DashboardHierarchyItem dashboard, List<WidgetFullInfo> widgets) importData,
                  DashboardM model)>();

            foreach (var filepath in IOHelper.EnumerateGlobalAssetFiles(ImportDataTypes.DashboardType))
            {
                // A file that fails to load or map is logged and skipped, so one bad export never
                // stops the other dashboards from being imported.
                try
                {
                    var (importData, model) = BuildImportData(filepath, mapEnvironments, mapProjects, mapRunSchedule);
                    // A file whose asset is not a DashboardM comes back with a null model and is
                    // dropped here rather than added with empty import data.
                    if (model != null)
                    {
                        result.Add((importData, model));
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"Could not build daschboard data from file:'{filepath}'");
                }
            }

            return result;
        }

        /// <summary>
        /// Build list of data from provided path.
        /// </summary>
        /// <param name="filepath">Source data.</param>
        /// <param name="mapEnvironments">The map environments.</param>
        /// <param name="mapProjects">The map projects.</param>
        /// <param name="mapRunSchedule">The map run schedule.</param>
        /// <returns>Data list.</returns>
        private static (
                    (DashboardHierarchyItem dashboard, List<WidgetFullInfo> widgets) importData,
                    DashboardM model)
            BuildImportData(
                    string filepath,
                    List<EnvironmentHierarchyMap> mapEnvironments,
                    List<ProjectHierarchyMap> mapProjects,
                    List<ScheduleHierarchyMap> mapRunSchedule)
        {
            // Only the second item of the loaded asset is used; anything other than a DashboardM
            // yields a null model.
            var loadedData = ImportDataLoader.PrepareAsset(true, ImportDataTypes.DashboardType, filepath);
            if (!(loadedData.Item2 is DashboardM model))
            {
                return ((null, null), null);
            }

            return (DashboardImport.GetImportData(model, mapEnvironments, mapProjects, mapRunSchedule),
                   model);
        }

        /// <summary>
        /// Inserts the provided dashboards with their widgets.
        /// </summary>
        /// <param name="context">The database work context.</param>
        /// <param name="dashboards">Provided data.</param>
        public static void Insert(IDBWorkContext context, List<(DashboardHierarchyItem dashboard, List<WidgetFullInfo> widgets)> dashboards)
        {
            // Dashboards are inserted one by one in list order, so the caller's ordering decides
            // the insert order.
            dashboards.ForEach(b => DashboardImport.Insert(context, b.dashboard, b.widgets));
        }

        /// <summary>
        /// Runs the importing.
        /// </summary>
        /// <param name="mapEnvironments">List of environment info used in mapping.</param>
        /// <param name="mapProjects">List of Project info used in mapping.</param>
        /// <param name="mapRunSchedules">List of schedule info used in mapping.</param>
        /// <returns>The imported dashboards with their models.</returns>
        /// <exception cref="DbException">Error occurred during dashboards importing.</exception>
        public static Dictionary<DashboardHierarchyItem, DashboardM> Run(
                        List<EnvironmentHierarchyMap> mapEnvironments,
                        List<ProjectHierarchyMap> mapProjects,
                        List<ScheduleHierarchyMap> mapRunSchedules)
        {
            // Files that failed to load are already missing from this list, so they are neither
            // inserted nor returned.
            var data = BuildImportData(mapEnvironments, mapProjects, mapRunSchedules);

            // Save dasboards and its items
            DBSessionHelper.Main.ExecuteSafe(session =>
                Insert(
                    DBWorkContext.Create(session, AuthorizedControllerMessageContexts.Migration),
                    data
                           .OrderBy(b => b.model.SortOrder)
                           .Select(b => b.importData)
                           .ToList()
                ),
                e => throw new DbException("Error occurred during dashboards importing.", e)
            );

            // The dictionary is keyed by the dashboard item instance, and two entries holding the
            // same item would make ToDictionary throw after the insert has run.
            return data.ToDictionary(b => b.importData.dashboard, b => b.model);
        }
    }
}
