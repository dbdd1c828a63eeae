using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;

namespace PrineRo.DB.Manager
{
    public static class DBSessionExtensions
    {
        public static T GetManager<T>(this IDBSession session) where T : IBaseDBSessionManager
        {
            // Lets callers write session.GetManager<T>() instead of passing the session
            // themselves.
            return DBContainer.GetManager<T>(session);
        }
    }
}
