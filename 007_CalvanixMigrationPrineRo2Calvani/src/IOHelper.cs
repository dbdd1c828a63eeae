using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PrineRo.Common.Helpers;
using PrineRo.Logic.Helpers;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.Environments;
using PrineRo.Models.Models.Report;
using PrineRo.Models.Models.RunSchedules;

using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;


namespace Calvanix.Migration.PrineRo2Calvanix
{
    static class IOHelper
    {
        public static string FolderFileExtension
        {
            get { return ".ltf"; }
        }


        public static string FolderFileFilter
        {
            get { return "*" + FolderFileExtension; }
        }


        public static string AssetFileFilter
        {
            get { return "*.json"; }
        }


        public static string GetProjectAutomationRunsFolderPath()
        {
            return PathCombine(PreferencesMigrateManager.Instance.Preferences.AssetsFolder, "AutomationRunMedia" + Path.DirectorySeparatorChar);
        }


        /// <summary>
        /// Produces folders such as AutomationRunMedia\Run &lt;guid&gt;\RunItem &lt;guid&gt;\ under
        /// the assets folder.
        /// </summary>
        public static string GetAutomationRunFolderPath(Guid automationRunId)
        {
            return PathCombine(GetProjectAutomationRunsFolderPath(),
                               String.Format("Run {0}" + Path.DirectorySeparatorChar, automationRunId));
        }


        public static string GetAutomationRunItemPath(Guid automationRunId, Guid automationRunItemId)
        {
            return PathCombine(GetAutomationRunFolderPath(automationRunId),
                               String.Format("RunItem {0}" + Path.DirectorySeparatorChar, automationRunItemId));
        }


        /// <summary>
        /// A missing folder gives an empty list rather than an exception. The same applies to the
        /// Enumerate and GetDirectories helpers below.
        /// </summary>
        public static List<string> GetAssetFiles(string folderPath, SearchOption searchOption, List<string> filteredFiles = null)
        {
            if (!Directory.Exists(folderPath))
            {
                return new List<string>();
            }

            // The list is built now, while the enumerating methods below return lazy sequences.
            // Their file system errors may surface only when a caller iterates them.
            var result = EnumerateAssetFiles(folderPath, searchOption).ToList();

            if (filteredFiles != null)
            {
                // Keeps only the files whose path exactly matches an entry in filteredFiles, using
                // an ordinal, case-sensitive comparison. A null filter keeps everything, while an
                // empty filter removes everything.
                result.RemoveAll(file => filteredFiles.All(filteredFile => String.CompareOrdinal(filteredFile, file) != 0));
            }

            return result;
        }


        public static IEnumerable<string> EnumerateAssetFiles(string folderPath, SearchOption searchOption)
        {
            if (!Directory.Exists(folderPath))
            {
                return new string[] { };
            }

            return Directory.EnumerateFiles(folderPath, AssetFileFilter, searchOption);
        }


        public static IEnumerable<string> EnumerateFolderFiles(string folderPath, SearchOption searchOption)
        {
            if (!Directory.Exists(folderPath))
            {
                return new string[] { };
            }

            return Directory.EnumerateFiles(folderPath, FolderFileFilter, searchOption);
        }


        public static IEnumerable<string> EnumerateFiles(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                return new string[] { };
            }

            return Directory.EnumerateFiles(folderPath);
        }


        public static string[] GetDirectories(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                return new string[] { };
            }

            return Directory.GetDirectories(folderPath);
        }


        /// <summary>
        /// Returns false when there was no file to delete. Errors from the delete itself are not
        /// caught.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns false if the source folder is missing. Directory.Move throws if the target
        /// already exists.
        /// </summary>
        public static bool MoveDirectory(string oldPath, string newPath)
        {
            if (Directory.Exists(oldPath))
            {
                Directory.Move(oldPath, newPath);
                return true;
            }

            return false;
        }


        public static string GetProjectsFolderPath()
        {
            return GetGlobalAssetFolderPath(typeof(ProjectM));
        }


        public static void WriteAsset(AssetM asset, string filepath)
        {
            Write(asset, filepath);
        }


        public static void Write<T>(T asset, string filepath)
        {
            string serialzedAsset = JsonHelper.Serialize(asset);

            PrineRo.Common.Helpers.DiskHelper.Write(serialzedAsset, filepath);
        }


        /// <summary>
        /// The folder must exist before the write. For projects, this is the per-title folder.
        /// </summary>
        public static void WriteGlobalAsset(AssetM asset)
        {
            var assetFilePath = GetGlobalAssetFilePath(asset);
            {
                // Ensure the folder is present
                PrineRo.Common.Helpers.DiskHelper.EnsureFolder(FileHelper.GetDirectoryPathFromFilePath(assetFilePath));

                WriteAsset(asset, assetFilePath);
            }
        }


        public static void DeleteGlobalAsset(AssetM asset)
        {
            // Delete the asset's file
            DeleteFile(GetGlobalAssetFilePath(asset));
        }


        public static IEnumerable<string> EnumerateGlobalAssetFiles(Type type)
        {
            // Get the path to the global asset folder
            string folderPath = IOHelper.GetGlobalAssetFolderPath(type);
            // If the folder does not exists, return an empty list
            if (!Directory.Exists(folderPath))
            {
                return new string[] { };
            }

            return EnumerateAssetFiles(folderPath, SearchOption.TopDirectoryOnly);
        }


        public static string GetGlobalAssetFilePath(AssetM asset)
        {
            return PathCombine(GetGlobalAssetFolderPath(asset), GetGlobalAssetFileName(asset));
        }


        /// <summary>
        /// Used to build the default assets folder, next to the executing assembly.
        /// </summary>
        static readonly string thisLocation = typeof(IOHelper).Assembly.Location;
        static readonly string defaultAssetsFolder = PathCombine(FileHelper.GetDirectoryPathFromFilePath(thisLocation), "Assets");


        private const string AssetFileNameTemplate = "{0}.json";
        static readonly ILog logger = AppLogger.GetForCurrentClass();


        /// <summary>
        /// Projects always use the fixed name "project.json", because their folder already carries
        /// the title. Environments, schedules and reports are named "&lt;Title&gt;.json", so two
        /// assets of one type with the same title map to the same file.
        /// </summary>
        public static string GetGlobalAssetFileName(AssetM asset)
        {
            if (asset is EnvironmentM ||
                asset is RunScheduleM ||
                asset is ProjectM ||
                asset is ReportM)
            {
                return (asset is ProjectM ? String.Format(AssetFileNameTemplate, "project") : String.Format(AssetFileNameTemplate, asset.Title));
            }

            // Dashboards and variables have folders but no file name rule, so writing or deleting
            // them as global assets throws.
            throw new NotSupportedException("Not supported global asset type: '" + asset.GetType().Name + "'");
        }


        /// <summary>
        /// Projects get one more level named after their title, e.g. Projects\Demo\project.json.
        /// The other global assets sit directly in their type folder.
        /// </summary>
        public static string GetGlobalAssetFolderPath(AssetM asset)
        {
            var folderPath = GetGlobalAssetFolderPath(asset.GetType());
            if (asset is ProjectM)
            {
                folderPath = PathCombine(folderPath, asset.Title + Path.DirectorySeparatorChar);
            }
            return folderPath;
        }


        /// <summary>
        /// Both paths are made absolute before the case-insensitive comparison, so relative and
        /// absolute forms of one path compare equal. GetFullPath throws on null or malformed input.
        /// </summary>
        public static bool IsEqualPaths(string path1, string path2)
        {
            path1 = Path.GetFullPath(path1);
            path2 = Path.GetFullPath(path2);
            return String.Equals(path1, path2, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Maps each supported asset type to its fixed subfolder under the assets folder. Any other
        /// type throws NotSupportedException, so a new asset type needs a branch here.
        /// </summary>
        public static string GetGlobalAssetFolderPath(Type type)
        {
            string path;
            if (type == ImportDataTypes.EnvironmentType)
            {
                path = "Environments";
            }
            else
            {
                if (type == ImportDataTypes.DashboardType)
                {
                    path = "Dashboards";
                }
                else
                {
                    if (type == ImportDataTypes.SchedulerType)
                    {
                        path = "RunSchedules";
                    }
                    else
                    {
                        if (type == ImportDataTypes.ProjectType)
                        {
                            path = "Projects";
                        }
                        else
                        {
                            if (type == ImportDataTypes.ReportType)
                            {
                                path = "Reports";
                            }
                            else
                            {
                                if (type == ImportDataTypes.VariableType)
                                {
                                    path = "Variables";
                                }
                                else
                                {
                                    throw new NotSupportedException("Not defined folder name for asset type: '" + type.Name + "'.");
                                }
                            }
                        }
                    }
                }
            }
			// An empty assets folder in the preferences falls back to the "Assets" folder next to
			// this assembly. GetProjectAutomationRunsFolderPath has no such fallback and combines
			// the raw preference value.
			string serverFolder = PreferencesMigrateManager.Instance.Preferences.AssetsFolder;
			if(serverFolder.IsNullOrWhiteSpace())
			{
				serverFolder = defaultAssetsFolder;
			}
			// The trailing separator marks the result as a folder. PathCombine keeps it, so
			// callers can append a file name.
			return PathCombine(serverFolder, path + Path.DirectorySeparatorChar);
        }


        /// <summary>
        /// Joins two path parts with exactly one separator, e.g. "C:\Assets\" + "\Projects\" gives
        /// "C:\Assets\Projects\". If either part is null or empty, the other part is returned
        /// unchanged. Only one run of each separator kind is trimmed, in the order shown.
        /// </summary>
        public static string PathCombine(string partOfPath1, string partOfPath2)
        {
            if(partOfPath1.IsNullOrEmpty())
            {
                return partOfPath2;
            }
            if(partOfPath2.IsNullOrEmpty())
            {
                return partOfPath1;
            }
            partOfPath1 = partOfPath1.TrimEnd(Path.DirectorySeparatorChar).TrimEnd(Path.AltDirectorySeparatorChar);
            partOfPath2 = partOfPath2.TrimStart(Path.DirectorySeparatorChar).TrimStart(Path.AltDirectorySeparatorChar);
            return partOfPath1 + Path.DirectorySeparatorChar + partOfPath2;
        }
    }
}
