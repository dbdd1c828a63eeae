using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    internal class MainDBSQLiteContext : SQLiteContext, IMainDBContext
    {
        /// <summary>
        /// Main database file, created from the main table script on first use.
        /// </summary>
        public MainDBSQLiteContext() : base("CALVANIX.DB." + SQLiteConstants.FileExtension, Resources.PrineRo_Tables_Create)
        {
        }
    }
}
