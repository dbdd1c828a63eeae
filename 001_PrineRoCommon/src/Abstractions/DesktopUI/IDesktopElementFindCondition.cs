using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Abstractions.UIElements;
using PrineRo.Common.Abstractions;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    public interface IDesktopElementFindCondition: IUIElementFindCondition
    {        
        /// <summary>
        /// Settable, so a new runtime strategy can replace the old one without replacing the
        /// condition.
        /// </summary>
        IRuntimeDesktopStrategy Strategy { get; set; }
    }
}
