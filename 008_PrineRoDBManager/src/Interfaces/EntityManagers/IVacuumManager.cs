namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Compacts the database file so space left by deleted rows is given back.
    /// </summary>
    public interface IVacuumManager : IBaseDBSessionManager
    {
        void Vacuum();
    }
}
