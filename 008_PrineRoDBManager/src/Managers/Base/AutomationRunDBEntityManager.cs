using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to an automation run session.
    /// </summary>
    internal class AutomationRunDBEntityManager<T> : BaseDBEntityManager<T> where T : BaseAsset, new()
    {
        public AutomationRunDBEntityManager(IAutomationRunDBSession session) : base(session)
        {
        }
    }
}
