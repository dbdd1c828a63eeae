using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    internal class UsersDBSQLiteContext : SQLiteContext, IUsersDBContext
    {
        /// <summary>
        /// File name for the users database, built from the shared SQLite extension so callers can
        /// locate the file without creating a context.
        /// </summary>
        public static string DBFileName => "CALVANIX.DB.Users." + SQLiteConstants.FileExtension;

        /// <summary>
        /// Passes the users table creation script with the file name.
        /// </summary>
        public UsersDBSQLiteContext() : base(DBFileName, Resources.PrineRo_Users_Tables_Create)
        {
        }
    }
}
