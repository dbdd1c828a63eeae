using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Also a session manager, which GetManager requires of its type argument.
    /// </summary>
    public interface IUpdateManager : IBaseEntityManager<DBUpdate>, IBaseDBSessionManager
    {
    }
}
