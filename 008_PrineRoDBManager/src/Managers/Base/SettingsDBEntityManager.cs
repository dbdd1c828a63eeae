using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to a settings database session.
    /// </summary>
    internal class SettingsDBEntityManager<T> : BaseDBEntityManager<T> where T : BaseAsset, new()
    {
        public SettingsDBEntityManager(ISettingsDBSession session) : base(session)
        {
        }
    }
}
