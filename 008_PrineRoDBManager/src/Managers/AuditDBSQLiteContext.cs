using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// SQLite context for the audit store, created from the audit table script held in resources.
    /// </summary>
    internal class AuditDBSQLiteContext : SQLiteContext, IAuditDBContext
    {
        /// <summary>
        /// The file name and the create-tables script both come from here, so renaming either
        /// points the context at a different store.
        /// </summary>
        public AuditDBSQLiteContext()
            : base(
                $"CALVANIX.DB.Audit.{SQLiteConstants.FileExtension}",
                Resources.ResourceManager.GetString("PrineRo_Audit_Tables_Create")
            )
        {
        }
    }
}
