using Calvanix;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Logic.Helpers;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using static PrineRo.Common.Global.Logging.AppLogger;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects
{
    /// <summary>
    /// Class responsible for managing Projects import
    /// </summary>
    static class ProjectsImport
    {
        #region Private Static Properties

        /// <summary>
        /// Property is Logger
        /// </summary>
        static readonly ILog logger = AppLogger.GetForCurrentClass();

        static List<Task> tasks = new List<Task>();

        static List<ProjectMap> importedAssets;

        #endregion

        /// <summary>
        /// Method import Projects from application data folder
        /// </summary>
        public static (List<ProjectHierarchyMap> projectsHierarchy, List<ProjectHierarchyMap> rootFolderHierarchy) Run(
            PrineRo.Base.DB.IMainDBSession session = null)
        {
            ProjectImportQueue projectImportQueue = new ProjectImportQueue();
            // Disposing the manager ends queue insertion. This happens only after all tasks have
            // finished, because the wait sits inside the using block.
            using (new ProjectsQueueInsertManager(true, projectImportQueue))
            {

                string projectsFolderPath = IOHelper.GetProjectsFolderPath();
                if (!Directory.Exists(projectsFolderPath)) return (null, null);

                // tasks and importedAssets are static and shared by both entry points. They are
                // reset at the start of each run, so runs must not overlap.
                tasks = new List<Task>();
                importedAssets = new List<ProjectMap>();

                // migrate all Projects
                LoadProjectsImportData(projectsFolderPath, GlobalConstants.RootFolderId, PrineRo.Entities.Enums.EnumAssetHierarchyType.RootFolder, 0d, projectImportQueue, BuildData);
                // Sort orders are queued only after the whole tree is loaded, because sibling
                // chains need every asset under a parent.
                SortAssets(projectImportQueue);
                // wait until all tasks are finished (started from build methods)
                WaitTasks();

                // Sub-flows were already recorded as flows, so the flow list also holds them and
                // project folders. Projects are returned separately.
                var projectsHierarchy = importedAssets.Where(b => b.Type == ImportDataTypes.FlowType || b.Type == ImportDataTypes.SubFlowType).Select(b => b.HierarchyMap).ToList();
                var rootFolderHierarchy = importedAssets.Where(b => b.Type == ImportDataTypes.ProjectType).Select(b => b.HierarchyMap).ToList();

                return (projectsHierarchy, rootFolderHierarchy);
            }
        }

        /// <summary>
        /// Gets the project assets from zip.
        /// </summary>
        public static List<object> GetProjectAssetsFromZip(string projectFolderPath, List<string> casesFullPath, PrineRo.Entities.FlowTreeHierarchyItem attachToItem)
        {
            // Ids reassigned by a previous import are cleared so this import maps its own ids
            // afresh.
            ReassignIdsManager.Clear();
            List<object> objects = new List<object>();
            ProjectImportQueue projectImportQueue = new ProjectImportQueue();
            using (new ProjectsQueueImportV2AssetsManager(objects, projectImportQueue))
            {
                tasks = new List<Task>();
                importedAssets = new List<ProjectMap>();
                // With Guid.Empty as both project and parent, assets of a single project folder
                // load without a surrounding project entry.
                LoadProjectImportData(Guid.Empty, Guid.Empty, PrineRo.Entities.Enums.EnumAssetHierarchyType.RootFolder, NormalizeZipPath(projectFolderPath), projectImportQueue, BuildData, casesFullPath);
                SortAssets(projectImportQueue);
                // wait until all tasks are finished (started from build methods)
                WaitTasks();
                return objects;
            }
        }

        static string NormalizeZipPath(string projectFolderPath)
        {
            // The path ends in exactly one trailing backslash. For example, "C:\p/" becomes
            // "C:\p\", so the "Cases\" suffix and the length checks line up.
            return string.Concat(projectFolderPath.TrimEnd('\\').TrimEnd('/'), @"\");
        }

        /// <summary>
        /// Method build Project assets import data
        /// </summary>
        static PrineRo.Entities.FlowTreeHierarchyItem BuildData(Type type, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parentType, string jsonPath, double sortorder, ProjectImportQueue projectImportQueue)
        {
            try
            {
                var jsonImportData = BuildJsonImportData(type, projectId, parentId, parentType, jsonPath);

                // migrate project asset
                var projectImportData = BuildProjectImportData(type, jsonImportData, projectImportQueue);

                // cache import tasks
                CacheTasks(projectImportData);

                // Caching runs after the tasks are queued, so the asset appears in importedAssets
                // only once its import work exists.
                CacheImportData(projectId, projectImportData, sortorder, jsonImportData);

                return projectImportData.Hierarchy;
            }
            catch (Exception ex)
            {
                // Any failure while building one asset is logged with its path and yields null for
                // that asset. The rest of the import goes on.
                logger.Warn(ex, $"error during migrate Project assets. parentType: {parentType} type: {type} path: {jsonPath}");
                return null;
            }
        }

        public static JsonImportData BuildJsonImportData(Type type, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parentType, string jsonPath)
        {
            // Only the parsed JSON and the model are kept. The id mapping returned with them is
            // not used here.
            var (jObject, model, _) = ImportDataLoader.PrepareAsset(true, type, jsonPath, projectId, null);
            return new JsonImportData()
            {
                JsonPath = jsonPath,
                JObject = jObject,
                Model = model,
                Type = type,
                ParentId = parentId,
                ParentHierarchyType = parentType
            };
        }

        public static ProjectImportData BuildProjectImportData(Type type, JsonImportData jsonImportData, ProjectImportQueue projectImportQueue)
        {
            // Builders are looked up by asset type. An unregistered type throws from the
            // dictionary indexer, and BuildData catches that.
            return ProjectImportDataBuilder.ImportDataBuilders[type]?.Invoke(jsonImportData, projectImportQueue);
        }

        static void SortAssets(ProjectImportQueue projectImportQueue)
        {
            // Assets are grouped by parent id, so each group becomes one independent sibling
            // chain.
            var groups = importedAssets?.GroupBy(b => b.ParentId).ToList();
            if (groups == null)
            {
                return;
            }

            try
            {
                var items = new List<PrineRo.Entities.FlowTreeHierarchyItemSortOrder>();
                foreach (var grp in groups)
                {
                    Guid? previousSiblingId = null;

                    // Within each parent, folders come first and then the other assets, each
                    // ordered by SortOrder.
                    var folders = grp.Where(b => b.Type == ImportDataTypes.FolderType).OrderBy(x => x.SortOrder).ToList();
                    var flows = grp.Where(b => b.Type != ImportDataTypes.FolderType).OrderBy(x => x.SortOrder).ToList();

                    // previousSiblingId is passed by ref so the chain runs across both lists. For
                    // example, folders F1, F2 and flows A, B give F1←null, F2←F1, A←F2, B←A.
                    items.AddRange(CreateSortOrderObjects(ref previousSiblingId, folders));
                    items.AddRange(CreateSortOrderObjects(ref previousSiblingId, flows));
                }

                // A failure while building or sending the sort orders is logged, and the import
                // continues without ordering.
                ProjectImportData.Set(items, projectImportQueue);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "error during migrate Project assets in CreateSortOrderObjects.");
            }
        }

        static List<PrineRo.Entities.FlowTreeHierarchyItemSortOrder> CreateSortOrderObjects(ref Guid? previousSiblingId, List<ProjectMap> items)
        {
            var resultItems = new List<PrineRo.Entities.FlowTreeHierarchyItemSortOrder>();
            foreach (var item in items)
            {
                resultItems.Add(new PrineRo.Entities.FlowTreeHierarchyItemSortOrder() { Id = item.HierarchyMap.HierarchyId, PreviousSiblingId = previousSiblingId });
                previousSiblingId = item.HierarchyMap.HierarchyId;
            }

            return resultItems;
        }

        /// <summary>
        /// Method cache import tasks
        /// </summary>
        static void CacheTasks(ProjectImportData projectImportData)
        {
            // Dependency tasks are collected only when the owner itself produced tasks.
            if (projectImportData.ImportDataTasks != null)
            {
                tasks.AddRange(projectImportData.ImportDataTasks);

                projectImportData.DependencyImportData?.ForEach(CacheTasks);
            }
        }

        static void CacheImportData(Guid projectId, ProjectImportData projectImportData, double sortorder, JsonImportData jsonImportData = null)
        {
            var type = jsonImportData?.Type ?? ImportDataTypes.FlowType;
            // Sub-flows, and folders whose model is a project, are recorded as flows. They are
            // therefore reported in the flow hierarchy rather than as folders.
            if (type == ImportDataTypes.SubFlowType || (type == ImportDataTypes.FolderType && jsonImportData?.Model is PrineRo.Models.Models.Cases.ProjectM))
            {
                type = ImportDataTypes.FlowType;
            }

            ProjectMap hierarchy;
            if (jsonImportData?.Model != null)
            {
                // The effective sort order is the model's own SortOrder plus the caller's offset.
                // For example, a model at 3 with an offset of 0 gives 3.
                hierarchy = new ProjectMap(((PrineRo.Models.Models.Assets.AssetM)jsonImportData.Model).Id, projectImportData.Hierarchy.Id, projectImportData.Hierarchy.Title, type, jsonImportData.ParentId, projectId, ((PrineRo.Models.Models.Assets.AssetM)jsonImportData.Model).SortOrder + sortorder);
            }
            else
            {
                // Dependency data has no JSON model, so its own hierarchy id, parent and title are
                // used. A missing parent becomes Guid.Empty.
                hierarchy = new ProjectMap(projectImportData.Hierarchy.Id, projectImportData.Hierarchy.Id, projectImportData.Hierarchy.Title, type, projectImportData.Hierarchy.ParentId ?? Guid.Empty, projectId, sortorder);
            }

            importedAssets.Add(hierarchy);
            // Dependencies are recorded under the same project and offset as their owner,
            // recursively.
            projectImportData.DependencyImportData?.ForEach(b => CacheImportData(projectId, b, sortorder));
        }

        static void LoadProjectsImportData(string projectsFolderPath, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parentType, double sortorder, ProjectImportQueue projectImportQueue,
            Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc)
        {
            var directories = IOHelper.GetDirectories(projectsFolderPath);
            foreach (string projectPath in directories)
            {
                var systemFiles = IOHelper.EnumerateFiles(projectPath);
                // A project.json file marks a directory as a project. Any other directory is
                // treated as a folder and scanned recursively for more projects.
                var projectJson = systemFiles?.FirstOrDefault(b => b.EndsWith("project.json"));
                if (projectJson != null)
                {
                    // Projects carry no owning project id yet. Their own MetadataId becomes the
                    // project id for everything loaded beneath them.
                    var projectHierarchyItem = buildImportDataFunc.Invoke(ImportDataTypes.ProjectType, Guid.Empty, parentId, parentType, projectJson, sortorder, projectImportQueue);
                    // A project that failed to build is skipped with its content.
                    if (projectHierarchyItem == null) continue;

                    var projectMainFolderPath = projectJson.GetDirectoryPathFromFilePath();

                    LoadProjectImportData(projectHierarchyItem.MetadataId, projectHierarchyItem.Id, parentType, projectMainFolderPath, projectImportQueue, buildImportDataFunc);
                }
                else
                {
                    var folderJson = systemFiles?.FirstOrDefault(b => b.EndsWith("folder.ltf"));
                    var folderHierarchyItem = buildImportDataFunc.Invoke(ImportDataTypes.FolderType, Guid.Empty, parentId, parentType, folderJson ?? projectPath, sortorder, projectImportQueue);

                    // The content of a folder that failed to build goes to its parent instead.
                    LoadProjectsImportData(projectPath, folderHierarchyItem?.Id ?? parentId, parentType, sortorder, projectImportQueue, buildImportDataFunc);
                }
            }
        }

        static void LoadProjectImportData(Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, string folderPath,
            ProjectImportQueue projectImportQueue, Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc, List<string> filteredFiles = null)
        {
            ImportDataLoader.FlowFolders.ForEach(b => LoadFlowsImportData(projectId, parentId, parenType, b.Key, folderPath, b.Value.Item1, b.Value.Item2, projectImportQueue, buildImportDataFunc, filteredFiles));

            // This snapshot of the project's flows is taken after all flow folders are loaded, so
            // asset folders can attach to flows by name.
            var projectFlows = importedAssets.Where(b => (b.Type == ImportDataTypes.FlowType || b.Type == ImportDataTypes.SubFlowType) && b.ProjectId.Equals(projectId)).ToList();
            // Asset folders are loaded in parallel after the flows. Each folder uses its own
            // unicFolders dictionary.
            ImportDataLoader.ProjectAssetFolders.AsParallel().ForEach(b => LoadAssetsImportData(projectId, parentId, parenType, b.Key, folderPath, b.Value.Item1, b.Value.Item2, projectImportQueue, buildImportDataFunc, projectFlows));
        }

        static void LoadFlowsImportData(Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, Type type, string mainFolderPath, string scannedFolderName, double sortorder, ProjectImportQueue projectImportQueue,
            Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc, List<string> filteredFiles = null)
        {
            var flowFolderPath = IOHelper.PathCombine(mainFolderPath, scannedFolderName);
            var unicFolders = new Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem>();

            // Folder chains for regular flows stop at the "Cases" subfolder, so that folder and
            // its ancestors never become hierarchy folders. Sub-flows keep the project folder as
            // the stop point.
            if (type != ImportDataTypes.SubFlowType) mainFolderPath = mainFolderPath + @"Cases\";

            // The caller's file filter applies only to the regular flow folder. Every other flow
            // folder is scanned in full.
            var flowFiles = scannedFolderName == ImportDataLoader.FlowFolders[ImportDataTypes.FlowType].Item1 ?
                IOHelper.GetAssetFiles(flowFolderPath, SearchOption.AllDirectories, filteredFiles) : IOHelper.GetAssetFiles(flowFolderPath, SearchOption.AllDirectories, null);

            if (type == ImportDataTypes.SubFlowType)
            {
                // Sub-flows are built in dependency order: a file is built only after every
                // sub-flow it references. The dictionary maps each file's Id to its referenced
                // ids. For example, if A references B and B references nothing, B is built in the
                // first pass and A in the second. Duplicate Ids across files make ToDictionary
                // throw.
                var dic = flowFiles.Select(GetInnerIds).AsParallel().ToDictionary(b => b.Id, b => b);
                Parallel.ForEach(dic.Values, entry =>
                {
                    // Only references to ids loaded from this same folder are kept, and
                    // self-references are dropped. References to anything else cannot block
                    // ordering.
                    var ids = entry.InnerIds.Where(innerId => dic.ContainsKey(innerId) && innerId != entry.Id).ToArray();
                    entry.InnerIds.Clear();
                    entry.InnerIds.AddRange(ids);
                });

                while (dic.Any())
                {
                    // Each pass takes every entry whose remaining references are all built
                    // already. When the rest only reference each other, the first of them is
                    // taken, which breaks the cycle.
                    var noDependence = dic.Values.Where(b => !b.InnerIds.Any()).DefaultIfEmpty(dic.Values.First()).ToArray();
                    var toProcessIds = noDependence.Select(b => b.Id).ToArray();
                    foreach (var id in toProcessIds) dic.Remove(id);
                    // The built ids are struck from the remaining entries' reference lists, which
                    // unlocks the next pass.
                    dic.Values.ForEach(b => b.InnerIds.RemoveRange(toProcessIds));
                    noDependence.Select(b => b.JsonPath).ForEach(filePath => BuildFlowsImportData(mainFolderPath, filePath, unicFolders, buildImportDataFunc, type, projectId, parentId, parenType, sortorder, projectImportQueue));
                }
            }
            else
            {
                flowFiles.ForEach(filePath => BuildFlowsImportData(mainFolderPath, filePath, unicFolders, buildImportDataFunc, type, projectId, parentId, parenType, sortorder, projectImportQueue));
            }
            unicFolders.Clear();
        }

        static void BuildFlowsImportData(string mainFolderPath, string filePath, Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders, Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc,
            Type type, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, double sortorder, ProjectImportQueue projectImportQueue)
        {
            var parentFolderPath = filePath.GetDirectoryPathFromFilePath();
            var parentFolderHierarchy = CreateParentFolders(mainFolderPath, unicFolders, projectId, parentId, parenType, parentFolderPath, sortorder, projectImportQueue,
                folderPath => FindFolderHierarchyItem(folderPath, unicFolders), buildImportDataFunc);

            if (parentFolderHierarchy != null)
            {
                parentId = parentFolderHierarchy.Id;
                parenType = parentFolderHierarchy.Type;
            }

            buildImportDataFunc.Invoke(type, projectId, parentId, parenType, filePath, sortorder, projectImportQueue);
        }

        static void LoadAssetsImportData(Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, Type type, string mainFolderPath, string scannedFolderName, double sortorder, ProjectImportQueue projectImportQueue,
            Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc, List<ProjectMap> projectFlows)
        {
            var unicFolders = new Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem>();
            var assetFolderPath = IOHelper.PathCombine(mainFolderPath, scannedFolderName);
            LoadAssetsImportData(type == ImportDataTypes.InteractiveImageType ? GetInteractiveImageCollectionFiles(IOHelper.EnumerateFolderFiles(assetFolderPath, SearchOption.AllDirectories)).Concat(IOHelper.EnumerateAssetFiles(assetFolderPath, SearchOption.AllDirectories)) : IOHelper.EnumerateAssetFiles(assetFolderPath, SearchOption.AllDirectories)
                , assetFolderPath, projectId, parentId, parenType, type, mainFolderPath, sortorder, projectImportQueue, buildImportDataFunc, projectFlows, unicFolders);

            unicFolders.Clear();
        }

        static void LoadAssetsImportData(IEnumerable<string> files, string scannedFolderPath, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, Type type, string mainFolderPath, double sortorder, ProjectImportQueue projectImportQueue,
            Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc, List<ProjectMap> projectFlows,
            Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders)
        {
            // Files inside one asset folder are also handled in parallel, and they share that
            // folder's unicFolders dictionary.
            files.AsParallel().ForEach(filePath => LoadAssetImportData(filePath, scannedFolderPath, projectId, parentId, parenType, type, mainFolderPath, sortorder, projectImportQueue, buildImportDataFunc, projectFlows, unicFolders));
        }

        static void LoadAssetImportData(string filePath, string scannedFolderPath, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, Type type, string mainFolderPath, double sortorder, ProjectImportQueue projectImportQueue,
            Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc, List<ProjectMap> projectFlows,
            Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders)
        {
            Guid flowHierarchyId = Guid.Empty;
            var parentFolderPath = filePath.GetDirectoryPathFromFilePath();
            var parentFolderHierarchy = CreateParentFolders(mainFolderPath, unicFolders, projectId, parentId, parenType, parentFolderPath, sortorder, projectImportQueue,
                folderPath => FindFolderHierarchyItem(filePath, folderPath, scannedFolderPath, projectFlows, unicFolders), buildImportDataFunc);

            if (parentFolderHierarchy != null)
            {
                parentId = parentFolderHierarchy.Id;
                parenType = parentFolderHierarchy.Type;
                flowHierarchyId = parentFolderHierarchy.MetadataId;
            }

            // Under a root shared folder, the asset is attached by the parent's MetadataId rather
            // than its hierarchy Id.
            if (parenType == PrineRo.Entities.Enums.EnumAssetHierarchyType.RootSharedFolder)
            {
                parentId = flowHierarchyId;
            }
            // A folder description file only creates its folder above and produces no asset.
            if (filePath.EndsWith(IOHelper.FolderFileExtension)) return;

            buildImportDataFunc.Invoke(type, projectId, parentId, parenType, filePath, sortorder, projectImportQueue);
        }

        static PrineRo.Entities.FlowTreeHierarchyItem CreateParentFolders(string mainFolderPath, Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, string folderPath, double sortorder, ProjectImportQueue projectImportQueue,
            Func<string, PrineRo.Entities.FlowTreeHierarchyItem> findFolderHierarchyItemFunc, Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc)
        {
            // Ancestors are created top-down. The recursion first resolves or creates the parent
            // path, then builds the current folder under it. For example, for Cases\X\Y\ it
            // resolves Cases\X\ first and then Y under it. A folder that already exists ends the
            // walk upward.
            return CreateParentFolders(() => IsCompleteCreateFolders(folderPath, mainFolderPath), () => findFolderHierarchyItemFunc(folderPath),
                () =>
                {
                    var parentFolderPath = folderPath.GetDirectoryPathFromFolderPath();
                    return BuildParentFolders(CreateParentFolders(mainFolderPath, unicFolders, projectId, parentId, parenType, parentFolderPath, sortorder, projectImportQueue, findFolderHierarchyItemFunc, buildImportDataFunc), unicFolders, projectId, parentId, parenType, folderPath, sortorder, projectImportQueue, buildImportDataFunc);
                });
        }

        /// <summary>
        /// CreateParentFolders recursive function
        /// </summary>
        static PrineRo.Entities.FlowTreeHierarchyItem CreateParentFolders(Func<bool> isCompleteFunc, Func<PrineRo.Entities.FlowTreeHierarchyItem> findFolderHierarchyItemFunc, Func<PrineRo.Entities.FlowTreeHierarchyItem> createParentFoldersFunc)
        {
            if (isCompleteFunc())
            {
                return null;
            }
            var parentFolderHierarchy = findFolderHierarchyItemFunc();


            if (parentFolderHierarchy != null)
            {
                return parentFolderHierarchy;
            }

            return createParentFoldersFunc();
        }

        static bool IsCompleteCreateFolders(string folderPath, string mainFolderPath)
        {
            // Only lengths are compared. The walk stops once the trimmed folder path is as short
            // as the main folder path. Both must use the same trailing-separator form, or this
            // point is never met.
            return folderPath.Length == mainFolderPath.Length;
        }

        /// <summary>
        /// Method try gets unic created folder hierarchy
        /// </summary>
        static PrineRo.Entities.FlowTreeHierarchyItem FindFolderHierarchyItem(string folderPath, Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders)
        {
            if (!unicFolders.TryGetValue(folderPath, out var hierarchy)) return null;
            return hierarchy;
        }

        static PrineRo.Entities.FlowTreeHierarchyItem FindFolderHierarchyItem(string filePath, string folderPath, string scannedFolderPath, List<ProjectMap> projectFlows, Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders)
        {
            var hierarchy = FindFolderHierarchyItem(folderPath, unicFolders);
            if (hierarchy != null) return hierarchy;

            var directoryTitle = folderPath.GetDirectoryNameFromFolderPath();
            return UseCrossFlow(filePath, directoryTitle, scannedFolderPath, folderPath, projectFlows);
        }

        /// <summary>
        /// Method build parent folders our of parent folder path
        /// </summary>
        static PrineRo.Entities.FlowTreeHierarchyItem BuildParentFolders(PrineRo.Entities.FlowTreeHierarchyItem parentFolderHierarchy, Dictionary<string, PrineRo.Entities.FlowTreeHierarchyItem> unicFolders, Guid projectId, Guid parentId, PrineRo.Entities.Enums.EnumAssetHierarchyType parenType, string folderPath, double sortorder, ProjectImportQueue projectImportQueue,
            Func<Type, Guid, Guid, PrineRo.Entities.Enums.EnumAssetHierarchyType, string, double, ProjectImportQueue, PrineRo.Entities.FlowTreeHierarchyItem> buildImportDataFunc)
        {
            // A folder with a "folder.ltf" file is built from that file. Otherwise the bare
            // directory path is passed as the asset path.
            string folderJson = IOHelper.PathCombine(folderPath, "folder.ltf");

            // create folder
            string folderItemPath = File.Exists(folderJson) ? folderJson : folderPath;
            var currentFolderHierarchy = parentFolderHierarchy != null ?
                buildImportDataFunc(ImportDataTypes.FolderType, projectId, parentFolderHierarchy.Id, parentFolderHierarchy.Type, folderItemPath, sortorder, projectImportQueue) :
                buildImportDataFunc(ImportDataTypes.FolderType, projectId, parentId, parenType, folderItemPath, sortorder, projectImportQueue);

            // The folder is recorded under its path so later files in the same folder reuse it.
            // The lookup always runs before creation within one scan, so each path is added once;
            // a folder that failed to build (null) is built again for the next file and replaced.
            unicFolders[folderPath] = currentFolderHierarchy;
            return currentFolderHierarchy;
        }

        static PrineRo.Entities.FlowTreeHierarchyItem UseCrossFlow(string filePath, string directoryTitle, string typeDirectoryPath, string directoryPath, List<ProjectMap> projectFlows)
        {
            if (projectFlows == null) return null;

            var currentFolderPath = IOHelper.PathCombine(typeDirectoryPath, directoryTitle);
            // A folder attaches to a flow only when it sits directly under the scanned asset
            // folder. Its full path must equal scanned folder plus its own name.
            if (currentFolderPath.Length != directoryPath.Length) return null;

            if (string.CompareOrdinal(currentFolderPath, directoryPath) != 0) return null;

            // The match uses an exact ordinal, case-sensitive title compare. When several flows
            // share the title, the first one wins and a warning is logged.
            var crossFlows = projectFlows.Where(b => b.Title.Length == directoryTitle.Length && string.CompareOrdinal(b.Title, directoryTitle) == 0).ToList();
            var crossFlow = crossFlows.FirstOrDefault();

            // A flow whose hierarchy id was never assigned cannot act as a parent, so the folder
            // is treated as an ordinary folder.
            if (crossFlow == null || crossFlow.HierarchyMap.HierarchyId == Guid.Empty)
            {
                return null;
            }

            if (crossFlows.Count > 1)
            {
                logger.Warn($"During the migration found {crossFlows.Count} Flows with name '{directoryTitle}', who contain file {filePath}");
            }
            // This item is only a parent reference with an Id and a Type. It is never added to
            // unicFolders.
            var flowHierarchy = new PrineRo.Entities.FlowTreeHierarchyItem() { Id = crossFlow.HierarchyMap.HierarchyId };
            flowHierarchy.Type = crossFlow.Type == ImportDataTypes.FlowType ?
                PrineRo.Entities.Enums.EnumAssetHierarchyType.Flow : PrineRo.Entities.Enums.EnumAssetHierarchyType.SubFlow;
            return flowHierarchy;
        }

        static IEnumerable<string> GetInteractiveImageCollectionFiles(IEnumerable<string> files) => files.Where(InteractiveImageCollectionFolder);

        static bool InteractiveImageCollectionFolder(string ltfPath)
        {
            // An interactive-image folder file counts only when its folder model is marked as a
            // collection.
            var folder = (PrineRo.Models.Models.Assets.FolderM)JsonHelperMigration.Deserialize(File.ReadAllText(ltfPath), ImportDataTypes.FolderType, null);
            return folder.IsCollection;
        }

        static (Guid Id, List<Guid> InnerIds, string JsonPath) GetInnerIds(string jsonPath)
        {
            var jsonString = File.ReadAllText(jsonPath);
            var jObject = JObject.Parse(jsonString);
            // The file's top-level "Id" token must exist and parse as a Guid. Otherwise the
            // ordering pass fails.
            var idObject = (jObject.SelectToken("Id") as JValue).Value;
            var id = Guid.Parse(idObject.ToString());
            // Each referenced template id is counted once per file, even when the file references
            // it several times.
            var innerIds = jObject.SelectTokens(JObjectExtension.FlowchartSubFlowTemplateIds).OfType<JValue>().Select(b => Guid.Parse(b.Value.ToString())).Distinct().ToList();
            return (id, innerIds, jsonPath);
        }

        static void WaitTasks()
        {
            // The call blocks until every queued import task ends. Task failures surface together
            // as an AggregateException.
            Task.WaitAll(tasks.ToArray());
        }
    }
}
