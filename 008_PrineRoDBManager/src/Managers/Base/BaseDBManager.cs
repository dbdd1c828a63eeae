using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Root of all managers; holds the session whose connection and transaction every query uses.
    /// </summary>
    internal abstract class BaseDBManager : IBaseDBSessionManager
    {
        public IDBSession Session { get; }

        protected BaseDBManager(IDBSession session)
        {
            Session = session;
        }
    }
}
