namespace PrineRo.Logic.Helpers
{
    /// <summary>
    /// Path helpers that accept both separator kinds; directory paths they return keep a trailing
    /// separator, e.g. "C:\P\Cases\a.json" gives "C:\P\Cases\".
    /// </summary>
    public static class FileHelper
    {
        private static readonly char[] Separators = { '\\', '/' };

        public static string GetDirectoryPathFromFilePath(this string filePath)
        {
            var index = filePath.LastIndexOfAny(Separators);
            return index < 0 ? string.Empty : filePath.Substring(0, index + 1);
        }

        public static string GetDirectoryPathFromFolderPath(this string folderPath)
        {
            return GetDirectoryPathFromFilePath(folderPath.TrimEnd(Separators));
        }

        public static string GetDirectoryNameFromFilePath(this string filePath)
        {
            return GetDirectoryNameFromFolderPath(GetDirectoryPathFromFilePath(filePath));
        }

        public static string GetDirectoryNameFromFolderPath(this string folderPath)
        {
            var path = folderPath.TrimEnd(Separators);
            return path.Substring(path.LastIndexOfAny(Separators) + 1);
        }
    }
}
