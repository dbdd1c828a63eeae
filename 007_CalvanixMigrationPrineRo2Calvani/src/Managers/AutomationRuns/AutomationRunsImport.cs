using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Logic.Helpers;
using PrineRo.Common.Global.Logging;
using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.AutomationRuns
{
    internal static class AutomationRunsImport
    {
        #region Private fields

        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        private static List<(AutomationRunModel, List<string>, List<string>)> map =
            new List<(AutomationRunModel, List<string>, List<string>)>();

        private static string projectFileName = "project.json";

        #endregion

        #region Private methods

        public static List<(AutomationRunModel, List<string>, List<string>)> GetImportsData(bool isUpgrade)
        {
            LoadImportData(isUpgrade, (asset, filepath, itemJson) =>
            {
                CreateImportData(map, asset, filepath, itemJson);
            }, () => { });

            return map;
        }

        private static void CreateImportData(
            List<(AutomationRunModel, List<string>, List<string>)> map,
            AutomationRunItemM asset,
            string filepath,
            JObject jObject)
        {
            // Items whose JSON could not be produced are dropped without logging here, since the
            // failure was already logged upstream.
            if (jObject == null) return;
            try
            {
                var fileName = Path.GetFileNameWithoutExtension(filepath);
                // The item title is forced to match its file name, compared ordinally and so
                // case-sensitively.
                if (string.CompareOrdinal(asset.Title, fileName) != 0)
                {
                    asset.Title = fileName;
                }
                var vp = GetVideoPath(filepath, asset.Id);
                var sp = GetScreenshotPath(filepath, asset.Id);

                var valueTuple = GetImportData(jObject, asset);
                // A run that fails to map drops this item only; other files still load.
                if (valueTuple.Item1 == null) return;

                // Several item files can belong to one run. The first file creates the map entry,
                // and later ones append their item, video path and screenshots to it, so the run
                // is inserted once with all its items.
                var sessionT = map.FirstOrDefault(b => b.Item1.Id.Equals(valueTuple.Item1.Id));
                if (sessionT.Item1 != null)
                {
                    valueTuple.Item2.Keyframes = new List<AutomationRunItemKeyframeModel>(valueTuple.Item3);
                    // The items array is rebuilt as a list plus the new item, because an array
                    // cannot grow in place. A null array is treated as empty.
                    sessionT.Item1.AutomationRunItems =
                        new List<AutomationRunItemModel>(sessionT.Item1.AutomationRunItems ?? new AutomationRunItemModel[0]) { valueTuple.Item2 }.ToArray();
                    sessionT.Item2.Add(vp);
                    sessionT.Item3.AddRange(sp);
                }
                else
                {
                    valueTuple.Item2.Keyframes = new List<AutomationRunItemKeyframeModel>(valueTuple.Item3);
                    valueTuple.Item1.AutomationRunItems = new[] { valueTuple.Item2 };
                    map.Add((valueTuple.Item1, new List<string>() { vp }, new List<string>(sp)));
                }
            }
            catch (Exception e)
            {
                logger.Warn(e, $"error during CreateImportData in migrate AutomationRun: {filepath}.");
            }
        }

        private static List<string> GetScreenshotPath(string automationRunItemPath, Guid itemId)
        {
            var paths = new List<string>();
            foreach (var screenshot in IOHelper.EnumerateFiles(
                IOHelper.PathCombine(
                    PrineRo.Logic.Helpers.FileHelper.GetDirectoryPathFromFilePath(automationRunItemPath),
                    $"{itemId}")))
            {
                paths.Add(screenshot);
            }

            return paths;
        }

        private static string GetVideoPath(string automationRunItemPath, Guid itemId)
        {
            return IOHelper.PathCombine(
                PrineRo.Logic.Helpers.FileHelper.GetDirectoryPathFromFilePath(automationRunItemPath),
                $"{itemId}.avi");
        }

        public static (AutomationRunModel, AutomationRunItemModel, List<AutomationRunItemKeyframeModel>) GetImportData(
            JObject jObject, AutomationRunItemM model)
        {
            var runData = AutomationRunsMapper.MapRun(model);
            JToken flowchart = null;
            try
            {
                // A missing "Case" or "Flowchart" key throws on indexing, so the failure is
                // swallowed and the item is mapped with a null flowchart.
                flowchart = jObject["Case"]["Flowchart"];
            }
            catch (Exception) { }
            var itemData = AutomationRunsMapper.MapRunItem(model, flowchart);
            var keyframesData = AutomationRunsMapper.MapKeyframes(model);
            return (runData, itemData, keyframesData);
        }

        #endregion

        #region Public methods

        public static void Run(bool isUpgrade)
        {
            LoadImportData(isUpgrade, (asset, filepath, itemJson) =>
            {
                CreateImportData(map, asset, filepath, itemJson);
            }, () =>
            {
                DBSessionHelper
                    .AutomationRun
                    .ExecuteSafe(
                        session =>
                        {
                            map?
                                .Select(b => b.Item1)
                                .ForEach(r => Insert(r, session));
                        },
                        e =>
                        {
                            throw new PrineRo.DB.Manager.Exceptions.DbException("Error occurred during runs importing.", e);
                        });
                // Files are copied only after the database session returns. A failing insert
                // throws from the error callback, so no files are copied for that batch.
                map.ForEach(_ =>
                {
                    _.Item2.ForEach(vp => InsertRunItemVideo(_.Item1, vp));
                    _.Item3.ForEach(sp => InsertRunItemScreenshots(_.Item1, sp));
                });

                // The static map is cleared after each flush so the next folder's runs are not
                // inserted twice. The same map backs GetImportsData, which never clears it.
                map = new List<(AutomationRunModel, List<string>, List<string>)>();
            });
        }

        public static void LoadImportData(
            bool isUpgrade,
            Action<AutomationRunItemM, string, JObject> import,
            Action insertAction)
        {
            var automationRunsPath = IOHelper.GetProjectsFolderPath();
            if (!Directory.Exists(automationRunsPath)) return;

            var projectPaths = IOHelper.GetDirectories(automationRunsPath);
            foreach (var projectPath in projectPaths)
            {
                var fileInfo = IOHelper.EnumerateFiles(projectPath)?.Select(b => new FileInfo(b))
                    .FirstOrDefault(b => b.Name.Length == projectFileName.Length &&
                                        string.CompareOrdinal(b.Name, projectFileName) == 0);
                if (fileInfo == null) continue;
                var consolidatedItemsPath = IOHelper.PathCombine(projectPath,
                    ImportDataLoader.AutomationRunItemFolderName);
                var runItemPaths = IOHelper.GetDirectories(consolidatedItemsPath);
                foreach (var jItemPath in runItemPaths)
                {
                    foreach (var filepath in IOHelper.EnumerateAssetFiles(jItemPath, SearchOption.AllDirectories))
                    {
                        if (isUpgrade)
                        {
                            // When upgrading, one file may yield several items. If any come back,
                            // the normal asset load for that file is skipped; an empty result
                            // falls through to it.
                            var items = AutomationRunUpgradeTool.Upgrade(filepath).ToList();
                            if (items.Any())
                            {
                                items.ForEach(b =>
                                {
                                    JObject jObject = null;
                                    try
                                    {
                                        // A serialization failure is logged, but the item is still
                                        // passed on with a null JObject, which CreateImportData
                                        // then ignores.
                                        jObject = JObject.Parse(JsonHelperMigration.Serialize(b));
                                    }
                                    catch (Exception e)
                                    {
                                        logger.Warn(e, $"error during migrate AutomationRun: {filepath}.");
                                    }

                                    import(b, filepath, jObject);
                                });
                                continue;
                            }
                        }

                        try
                        {
                            var d = ImportDataLoader.PrepareAsset(
                                true,
                                ImportDataTypes.AutomationRunItemType,
                                filepath);
                            // Files that do not load as run items are skipped, and their errors
                            // are logged but do not stop the scan.
                            if (!(d.Item2 is AutomationRunItemM model)) continue;
                            import(model, filepath, d.Item1);
                        }
                        catch (Exception e)
                        {
                            logger.Warn(e, $"error during PrepareAsset in migrate AutomationRun: {filepath}.");
                        }
                    }
                    // Runs in this item folder are inserted as soon as the folder is scanned, so
                    // the map holds at most one folder's runs at a time.
                    insertAction();
                }
            }
        }

        public static void Insert(AutomationRunModel run, IAutomationRunDBSession session)
        {
            PrineRo.DB.Manager.UnitsOfWork.AutomationRuns.AutomationRunItemUnitOfWork.InsertRun(run, session);
        }

        public static void InsertRunItemVideo(AutomationRunModel run, string videoPath)
        {
            // A missing video is skipped silently, since every item gets a video path whether or
            // not the file exists.
            if (!File.Exists(videoPath)) return;
            var fileInfo = new FileInfo(videoPath);
            var fileName = Path.GetFileNameWithoutExtension(videoPath);
            // Only videos whose file name parses as a Guid are copied; the name becomes the item
            // id under the run's folder, and an existing copy is overwritten.
            if (Guid.TryParse(fileName, out var id))
            {
                var path = IOHelper.GetAutomationRunItemPath(run.Id, id);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                var destPath = IOHelper.PathCombine(path, $"{id}{fileInfo.Extension}");
                File.Copy(videoPath, destPath, true);
            }
        }

        public static void InsertRunItemScreenshots(AutomationRunModel run, string screenshotPath)
        {
            if (!File.Exists(screenshotPath)) return;
            var fileInfo = new FileInfo(screenshotPath);
            var fileName = Path.GetFileNameWithoutExtension(screenshotPath);
            var directoryInfo = fileInfo.Directory;
            var folderName = directoryInfo.Name;
            // Both the file name and the parent folder name must parse as Guids. The folder name
            // is the run item id. Appending ".temp" and stripping it again keeps a dotted folder
            // name whole.
            if (Guid.TryParse(fileName, out var id) &&
                Guid.TryParse(Path.GetFileNameWithoutExtension(
                    $"{folderName.TrimEnd('\\').TrimEnd('/')}.temp"), out var itemId))
            {
                var path = IOHelper.PathCombine(IOHelper.GetAutomationRunItemPath(run.Id, itemId), "Screenshots");
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                var destPath = IOHelper.PathCombine(path, $"{id}{fileInfo.Extension}");
                File.Copy(screenshotPath, destPath, true);
            }
        }

        #endregion
    }
}
