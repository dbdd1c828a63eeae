using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Schedules;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Environments;
using PrineRo.Models.Models.RunSchedules;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Schedules
{
    /// <summary>
    /// Imports run schedules from the file store into the database and returns the mapping from
    /// each schedule's hierarchy id to its new id.
    /// </summary>
    internal static class SchedulesImport
    {
        #region Fields

        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        #endregion

        /// <summary>
        /// Files that fail to load or convert are logged and skipped, so the returned mapping can
        /// hold fewer schedules than there are files.
        /// </summary>
        public static List<ScheduleHierarchyMap> Run(List<EnvironmentHierarchyMap> mapEnvironments,  List<ProjectHierarchyMap> mapCases, List<ProjectHierarchyMap> mapProjects)
        {
            var data = GetImportsData(mapEnvironments, mapCases, mapProjects);

            // All schedules are inserted in one session, ordered by the model's SortOrder; any
            // database failure is rethrown as DbException and no mapping is returned.
            DBSessionHelper.Main.ExecuteSafe(
                (session) => { ScheduleImport.Insert(DBWorkContext.Create(session, AuthorizedControllerMessageContexts.Migration), data.OrderBy(b => b.Item2.SortOrder).Select(b => b.Item1).ToList()); },
                e => { throw new DbException("Error occurred during schedules importing.", e); });

            // Pairs each model id with the hierarchy id created for it, for later lookups by
            // reports and other assets.
            var res = data.Select(b => new ScheduleHierarchyMap(b.Item2.Id, b.Item1.Item2.Id)).ToList();
            // Drops the reference to the converted data before forcing a collection, so the parsed
            // files can be freed before the caller continues.
            data = null;
            GC.Collect();
            return res;
        }

        public static List<((ScheduleFullInfo info, ScheduleHierarchy hierarchy) import, RunScheduleM model)> GetImportsData (List<EnvironmentHierarchyMap> mapEnvironments, List<ProjectHierarchyMap> mapCases = null,  List<ProjectHierarchyMap> mapProjects = null)
                {
            // Each entry keeps the database-ready info and hierarchy together with the source
            // model, which the caller needs for sorting and id mapping.
            var data = new List<((ScheduleFullInfo info, ScheduleHierarchy hierarchy) import, RunScheduleM model)>();
            foreach (var filename in IOHelper.EnumerateGlobalAssetFiles(ImportDataTypes.SchedulerType))
                        {
                try
                            {
                    var scheduleData = BuildImportData(filename, mapEnvironments, mapCases, mapProjects);
                    // A null model marks a file that was invalid or intentionally skipped, not an
                    // error.
                    if (scheduleData.model != null)
                                    {
                        data.Add(scheduleData);
                                }
                                }
                catch (Exception ex)
                                {
                    // One bad file must not stop the import of the rest.
                    logger.Error(ex, "Could not build scheduler data from file:'" + filename + "'");
                    }
                }
            return data;
        }

        private static ((ScheduleFullInfo info, ScheduleHierarchy hierarchy) import, RunScheduleM model) BuildImportData(string filepath, List<EnvironmentHierarchyMap> mapEnvironments, List<ProjectHierarchyMap> mapCases, List<ProjectHierarchyMap> mapProjects)
                {
            // Invalid files are skipped with an empty result instead of throwing.
            if (!ImportDataLoader.ValidateFile(filepath))
            {
                return ((null, null), null);
            }

            // Upgrades the file on disk to the current format before it is read, so the read below
            // sees the upgraded content.
            ImportDataLoader.Upgrade(ImportDataTypes.SchedulerType, filepath);
            var json = File.ReadAllText(filepath);
            var result = JsonHelperMigration.Deserialize(json, ImportDataTypes.SchedulerType, null) as RunScheduleM;
            // Schedules not shown in the schedule list are left out of the migration.
            if (result == null || !result.IsDisplayedInScheduleList)
                        {
                return ((null, null), null);
                }


            // The project id may have been reassigned earlier; the main id is the one used for the
            // stored asset.
            var projectId = ReassignIdsManager.FindMainId(result.ProjectId);
            var model = ImportDataLoader.PrepareAsset(json, ImportDataTypes.SchedulerType, projectId, null).Item2 as RunScheduleM;
            var info = ScheduleImport.GetImportData(model, mapEnvironments, mapCases, mapProjects);
            return (info, model);
            }

        }
}
