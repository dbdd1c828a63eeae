using System;
using System.IO;
using PrineRo.Common.Global.Logging;

namespace PrineRo.Common.Helpers
{
	public static class DiskHelper
    {
        /// <summary>
        /// Relative to the user's temp folder, which is added in IsFileExists and SaveToFile.
        /// </summary>
        private static readonly string DatafileTmpFolder = Path.Combine("CALVANIX", "datafiles");

        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Logs and rethrows when creation fails, so callers still see the exception.
        /// </summary>
        public static void EnsureFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                try
                {
                    Directory.CreateDirectory(folderPath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Could not create directory: " + folderPath);
                    throw;
                }

                Logger.Debug("Created directory: " + folderPath);
            }
        }
        public static void WriteAllOrCreateEmpty(string tmpFileName, byte[] bytes)
        {
            // Null or empty input still leaves a zero-length file. File.Create truncates any
            // existing file, and Dispose releases the handle right away.
            if (bytes == null || bytes.Length == 0)
            {
                File.Create(tmpFileName).Dispose();
                return;
            }

            File.WriteAllBytes(tmpFileName, bytes);
        }

        public static void Write(string text, string filepath)
        {
            var folder = Path.GetDirectoryName(filepath);
            if (!string.IsNullOrEmpty(folder))
            {
                DiskHelper.EnsureFolder(folder);
            }
            var fileName = Path.GetFileName(filepath);

            // Backup rule: copy the current file to "<name>.old", write the new text, then delete
            // the backup. If the write fails, the .old copy keeps the previous content.
            var fileExists = false;
            string oldPath = null;
            try
            {
                //store old version if exists

                if (File.Exists(filepath))
                {
                    fileExists = true;
                    var oldFileName = fileName + ".old";
                    oldPath = Path.Combine(folder, oldFileName);
                    // Overwrites a .old file left by an earlier failed save.
                    File.Copy(filepath, oldPath, true);
                }

                File.WriteAllText(filepath, text);

                if (fileExists)
                {
                    File.Delete(oldPath);
                }

            }
            catch (Exception e)
            {
                Logger.Error(e, "Can't save file " + filepath);
                throw;
            }

        }

        /// <summary>
        /// Checks or file exists in file system
        /// </summary>
        /// <param name="isRelativeTmpFolderPath"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsFileExists(bool isRelativeTmpFolderPath, string filePath)
        {
            if (isRelativeTmpFolderPath)
            {
                // Relative names resolve under temp\CALVANIX\datafiles.
                filePath = Path.Combine(Path.GetTempPath(), DatafileTmpFolder, filePath);
            }

            return File.Exists(filePath);
        }

        /// <summary>
        /// Returns the full path, or null. With overrideFile and a null file nothing is written.
        /// Without overrideFile the path is returned only if the file already exists.
        /// </summary>
        public static string SaveToFile(bool overrideFile, byte[] file, string tmpFileName)
        {
            var filePath = Path.Combine(Path.GetTempPath(), DatafileTmpFolder, tmpFileName);
            string result = null;
            if (overrideFile)
            {
                if (file != null)
                {
                    // write new file
                    EnsureFolder(Path.GetDirectoryName(filePath));
                    // An empty array still creates the file, so the path is returned.
                    WriteAllOrCreateEmpty(filePath, file);
                    result = filePath;
                }
            }
            else
            {
                // return path
                if (File.Exists(filePath))
                {
                    result = filePath;
                }
            }
            return result;
        }
    }
}
