using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Entity manager for DBUpdate rows in the main database.
    /// </summary>
    internal sealed class UpdateManager : BaseDBEntityManager<DBUpdate>, IUpdateManager
    {
        /// <summary>
        /// constructor
        /// </summary>
        public UpdateManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }
    }
}
