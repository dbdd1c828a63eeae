using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Interfaces
{
    /// <summary>
    /// Gives the database context for the session type named by T.
    /// </summary>
    interface IDBContextFactory
    {
        IDBContext GetContext<T>() where T : IDBSession;
    }
}
