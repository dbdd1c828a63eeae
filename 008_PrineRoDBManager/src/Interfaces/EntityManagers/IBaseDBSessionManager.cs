using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IBaseDBSessionManager
    {
        /// <summary>
        /// The session every call of this manager uses.
        /// </summary>
        IDBSession Session { get; }
    }
}
