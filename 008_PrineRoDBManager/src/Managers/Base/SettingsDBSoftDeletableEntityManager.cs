using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Soft-deleting manager bound to a settings database session.
    /// </summary>
    internal class SettingsDBSoftDeletableEntityManager<T> : BaseDBSoftDeletableEntityManager<T>
          where T : SoftDeletableAsset, new()
    {
        public SettingsDBSoftDeletableEntityManager(ISettingsDBSession session) : base(session)
        {
        }
    }
}
