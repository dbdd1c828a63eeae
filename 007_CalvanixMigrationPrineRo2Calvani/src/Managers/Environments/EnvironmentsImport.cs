using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Entities;

using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities;
using PrineRo.Entities.Environments;
using PrineRo.Entities.EditorMessages;
using PrineRo.Models.Models;
using PrineRo.Models.Models.Environments;
using PrineRo.Models.Models.Assets;
using PrineRo.DB.Manager.Exceptions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Environments
{
    internal static class EnvironmentsImport
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Imports all shared environments in one session ordered by SortOrder, and returns a map
        /// from each source environment id to its new hierarchy id for later dashboard widget
        /// mapping.
        /// </summary>
        public static List<EnvironmentHierarchyMap> Run()
        {
            List<((EnvironmentInfo environment, EnvironmentHierarchy hierarchy) importData, EnvironmentM model, (Guid? oldId, Guid? newId) ids)> data = BuildImportsData();

            DBSessionHelper.Main.ExecuteSafe(
                session =>
                    EnvironmentImport.Insert(
                        DBWorkContext.Create(session, AuthorizedControllerMessageContexts.Migration),
                        data
                            .OrderBy(b => b.model.SortOrder)
                            .Select(b => b.importData)
                            .ToList())
                        ,
                    e => throw new DbException("Error occurred during environments importing.", e)
                );

            List<EnvironmentHierarchyMap> result = data.Select(b => new EnvironmentHierarchyMap(b.model.Id, b.importData.hierarchy.Id))
                .ToList();

            // Forces a collection after the bulk insert to release the loaded import data before
            // the next stage.
            GC.Collect();

            return result;
        }

        public static List<((EnvironmentInfo environment, EnvironmentHierarchy hierarchy) importData, EnvironmentM model, (Guid? oldId, Guid? newId) ids)> BuildImportsData()
        {
            var datas = new List<((EnvironmentInfo, EnvironmentHierarchy), EnvironmentM, (Guid? oldId, Guid? newId))>();

            // A file that fails to load or map is logged and skipped, so one bad file does not
            // stop the rest.
            foreach (var path in IOHelper.EnumerateGlobalAssetFiles(ImportDataTypes.EnvironmentType))
            {
                try
                {
                    var data = BuildImportsData(path);
                    // Local or unreadable environments come back with a null oldId and are left
                    // out here.
                    if (data.ids.oldId != null)
                    {
                        datas.Add(data);
                    }

                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"Could not build daschboard data from file:'{path}'");
                }
            }

            return datas;
        }

        private static ((EnvironmentInfo environment, EnvironmentHierarchy hierarchy) importData, EnvironmentM model, (Guid? oldId, Guid? newId) ids)
        BuildImportsData(string filepath)
        {
            var importData = ImportDataLoader.PrepareAsset(true, ImportDataTypes.EnvironmentType, filepath);

            var environmentM = importData.model as EnvironmentM;
            // A null model, either because the file is not an environment or because loading
            // failed to produce one, is treated like a local environment and skipped.
            if (environmentM?.IsLocal ?? true)
            {
                return (
                    (null, null),
                    null,
                    (null, null));
            }

            return (
                EnvironmentImport.GetImportData(environmentM),
                environmentM,
                importData.Item3
            );
        }
    }
}
