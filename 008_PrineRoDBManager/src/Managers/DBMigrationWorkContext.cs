using PrineRo.Base.DB;
using PrineRo.Entities.EditorMessages;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Work context for migrations; audit items are attributed to the migration context, not a
    /// user.
    /// </summary>
    public class DBMigrationWorkContext : BaseDBWorkContext, IDBMigrationWorkContext
    {
        private DBMigrationWorkContext(
            IDBSession session,
            IRevisionHistoryDBSession revisionSession
        )
            : base(session, AuthorizedControllerMessageContexts.Migration)
        {
            // Holds a second session so a migration can reach revision history alongside the main
            // store.
            RevisionSession = revisionSession;
        }

        public IRevisionHistoryDBSession RevisionSession { get; set; }

        public static IDBMigrationWorkContext Create(
            IDBSession session,
            IRevisionHistoryDBSession revisionSession
        )
        {
            return new DBMigrationWorkContext(session, revisionSession);
        }
    }
}
