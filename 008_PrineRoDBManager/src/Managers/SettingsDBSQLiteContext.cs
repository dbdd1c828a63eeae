using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    internal class SettingsDBSQLiteContext : SQLiteContext, ISettingsDBContext
    {
        /// <summary>
        /// Settings database file, created from the settings script.
        /// </summary>
        public SettingsDBSQLiteContext() : base("CALVANIX.DB.Settings." + SQLiteConstants.FileExtension, Resources.PrineRo_Settings_Create)
        {
        }
    }
}
