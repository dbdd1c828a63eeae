using System.Collections.Generic;

using PrineRo.Common.Extensions;

using Condition = System.Windows.Automation.Condition;

namespace PrineRo.Common.Abstractions.DesktopUI.Runtime
{
    public interface IDesktopElementCondition
    {
        bool IsSatisfies(IAutomationElement element);

        /// <summary>
        /// Receives the supported property ids, so a condition can be ruled out before IsSatisfies.
        /// </summary>
        bool PreCondition(IReadOnlyList<int> supportedProperties);

        IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader);

        /// <summary>
        /// Condition is System.Windows.Automation.Condition via the alias.
        /// </summary>
        Condition ToAutomationElementCondition();

        IDesktopElementCondition GetCopy();
    }
}
