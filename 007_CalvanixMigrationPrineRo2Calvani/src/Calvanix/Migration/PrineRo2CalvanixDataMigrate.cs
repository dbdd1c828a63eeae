using System;
using System.Collections.Generic;
using System.IO;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.Models.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Settings;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Environments;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Schedules;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Dashboards;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Reports;
using PrineRo.Common.Extensions;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Variables;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.WebElements;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DesktopElements;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Folders;

namespace Calvanix.Migration
{
    public static class PrineRo2CalvanixDataMigrate
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        public static void ImportSettings()
        {
            // Errors passed to the callback are rethrown as DbException, with the original kept as
            // the inner exception.
            DBSessionHelper.Settings.ExecuteSafe(session => SettingsImport.Run(DBWorkContext.Create(session)),
            e =>
            {
                string message = "Error occurred during importing settings.";

                throw new DbException(message, e);
            });
        }

        /// <summary>
        /// Import of the data PrineRo2 into Calvanix.
        /// For this operation, the assets folder of the preferences has to exist.
        /// </summary>
        /// <param name="stateAction"></param>
        public static void ImportAll(Action<ControllerState> stateAction)
        {
            (List<ProjectHierarchyMap>, List<ProjectHierarchyMap>) flowcharts = (null, null);
            List<ScheduleHierarchyMap> scheduleMaps = null;
            List<EnvironmentHierarchyMap> envMaps = null;
            try
            {
                // Without an assets folder nothing is imported, but the finally block still runs
                // its cleanup.
                if (!Directory.Exists(PreferencesMigrateManager.Instance.Preferences.AssetsFolder))
                {
                     return;
                }

                // The steps are ordered by data dependency. Schedules need the environment and
                // flow maps. Dashboards and reports also need the schedule maps. Do not reorder.
                stateAction(ControllerState.MigrateSettings);
                LogStartedMigration("Settings");
                ImportSettings();

                stateAction(ControllerState.MigrateFlows);
                LogStartedMigration("Flows");
                // Item1 and Item2 are two separate hierarchy maps. Schedules and reports take
                // both, and dashboards take only Item2.
                flowcharts = ProjectsImport.Run(null);

                stateAction(ControllerState.MigrateEnvironments);
                LogStartedMigration("Environments");
                envMaps = EnvironmentsImport.Run();

                stateAction(ControllerState.MigrateScheduler);
                LogStartedMigration("Schedules");
                scheduleMaps = SchedulesImport.Run(envMaps, flowcharts.Item1, flowcharts.Item2);

                stateAction(ControllerState.MigrateDashboards);
                LogStartedMigration("Dashboards");
                DashboardsImport.Run(envMaps, flowcharts.Item2, scheduleMaps);

                stateAction(ControllerState.MigrateReports);
                LogStartedMigration("Reports");
                ReportsImport.Run(envMaps, flowcharts.Item1, flowcharts.Item2, scheduleMaps);

                stateAction(ControllerState.MigrateVariables);
                LogStartedMigration("Variables");
                VariablesImport.Run();
            }
            finally
            {
                // This runs on success, on exception and on the early return. It logs any leftover
                // revision entries before the shared maps are cleared.
                CheckFlowchartRevisionDictionaries();

                flowcharts.Item1?.Clear();
                flowcharts.Item2?.Clear();
                envMaps?.Clear();
                scheduleMaps?.Clear();
                flowcharts.Item1 = null;
                flowcharts.Item2 = null;

                // These maps are static, so they must be emptied or the next import would see ids
                // from this one.
                ReassignIdsManager.Clear();
                WebElementsMapper.TemplateFieldIds?.Clear();
                DesktopElementsMapper.TemplateFieldIds?.Clear();
                GroupBBsImport.TemplateFlowPropertyIds?.Clear();
                FolderImport.CollectionIds.Clear();

                // Forces a collection after the large migration maps have been released.
                GC.Collect();
            }
        }

        /// <summary>
        /// Thin forward so callers outside the migration namespace can reach the project import.
        /// </summary>
        public static List<object> GetProjectAssetsFromZip(string projectFolderPath, List<string> casesFullPath,
                                                           FlowTreeHierarchyItem attachToItem)
        {
            return ProjectsImport.GetProjectAssetsFromZip(projectFolderPath, casesFullPath, attachToItem);
        }

        private static void LogStartedMigration(string title)
        {
            title = "Started migration of " + title;
            logger.Info(title);
        }

        /// <summary>
        /// A non-empty report means flowchart revisions were left unresolved by the import, and it
        /// is logged as an error.
        /// </summary>
        private static void CheckFlowchartRevisionDictionaries()
        {
            var info = ProjectImportQueue.CheckRevisionFlowchartDictionaries();
            if (info.NotIsNullOrEmpty())
                logger.Error("Migration flowchart revision dictionaries are not empty!\n" + info);
            else
                logger.Info("Migration flowchart revision dictionaries are empty!");
        }
    }
}
