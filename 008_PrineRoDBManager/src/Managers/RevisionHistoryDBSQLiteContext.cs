using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// SQLite context for the revision history store, created from its own table script in
    /// resources.
    /// </summary>
    internal class RevisionHistoryDBSQLiteContext : SQLiteContext, IRevisionHistoryDBContext
    {
        public RevisionHistoryDBSQLiteContext()
            : base(
                $"CALVANIX.DB.RevisionHistory.{SQLiteConstants.FileExtension}",
                Resources.ResourceManager.GetString("PrineRo_RevisionHistory_Tables_Create")
            )
        {
        }
    }
}
