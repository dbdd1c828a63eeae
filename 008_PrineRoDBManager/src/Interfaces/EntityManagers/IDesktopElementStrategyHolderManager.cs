using PrineRo.Entities.UIElements.Desktop;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Strategy holder manager fixed to desktop holders. It adds no members.
    /// </summary>
    public interface IDesktopElementStrategyHolderManager : IStrategyHolderManager<DesktopStrategyHolder>
    {
    }
}
