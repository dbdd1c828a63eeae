using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Manager class to perform vacuum operations.
    /// </summary>
    internal class VacuumManager : BaseDBManager, IVacuumManager
    {
        /// <summary>
        /// Runs SQLite VACUUM, which rebuilds the database file to reclaim free pages.
        /// </summary>
        private const string VacuumCommand = "Vacuum;";
        public VacuumManager(PrineRo.Base.DB.IDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Vacuum database.
        /// </summary>
        public void Vacuum()
        {
            // Runs without the session transaction, since SQLite refuses VACUUM inside an open
            // transaction.
            Session.Query.Execute(Session.Connection, VacuumCommand);
        }
    }
}
