using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Strategy holder manager fixed to web holders. It adds no members.
    /// </summary>
    public interface IWebElementStrategyHolderManager : IStrategyHolderManager<WebStrategyHolder>
    {
    }
}
