using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Abstractions.UIElements;
using PrineRo.Common.Abstractions;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// The strategy can be replaced after construction, and the constructor accepts null.
    /// </summary>
    public class DesktopElementFindCondition: IDesktopElementFindCondition
    {
        public DesktopElementFindCondition(IRuntimeDesktopStrategy strategy)
        {
            Strategy = strategy;
        }   
        
        public IRuntimeDesktopStrategy Strategy { get; set; }
    }
}
