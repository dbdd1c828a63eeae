using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Web variant of the element strategy manager; only the element table name differs.
    /// </summary>
    internal class WebElementStrategyHolderManager : ElementStrategyManager<WebStrategyHolder>, IWebElementStrategyHolderManager
    {
        public WebElementStrategyHolderManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        protected override string ElementInfoTable => nameof(WebElementInfo);
    }

}
