using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    internal class MediaDBSQLiteContext : SQLiteContext, IMediaDBContext
    {
        /// <summary>
        /// Media database file, created from the media tables script.
        /// </summary>
        public MediaDBSQLiteContext() : base("CALVANIX.DB.Media." + SQLiteConstants.FileExtension, Resources.PrineRo_Media_Tables_Create)
        {
        }

        /// <summary>
        /// Overrides the base cache size with a larger value for this database.
        /// </summary>
        public override int CacheSize { get; } = 10000000;
    }
}
