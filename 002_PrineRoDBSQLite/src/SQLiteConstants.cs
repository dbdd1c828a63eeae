namespace PrineRo.DB.SQLite
{
    /// <summary>
    /// Values shared by the SQLite database files.
    /// </summary>
    public static class SQLiteConstants
    {
        /// <summary>
        /// The extension has no leading dot.
        /// </summary>
        public static string FileExtension
        {
            get { return "sqlite"; }
        }
    }
}
