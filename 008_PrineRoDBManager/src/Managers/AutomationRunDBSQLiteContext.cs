using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// SQLite context for the run results store, created from its own table script in resources.
    /// </summary>
    internal class AutomationRunDBSQLiteContext : SQLiteContext, IAutomationRunDBContext
    {
        public AutomationRunDBSQLiteContext()
            : base(
                $"CALVANIX.DB.AutomationRun.{SQLiteConstants.FileExtension}",
                Resources.ResourceManager.GetString("PrineRo_AutomationRun_Tables_Create")
            )
        {
        }
    }
}
