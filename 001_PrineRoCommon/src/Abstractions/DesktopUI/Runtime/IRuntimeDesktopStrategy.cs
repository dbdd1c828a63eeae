using System.Collections.Generic;

namespace PrineRo.Common.Abstractions.DesktopUI.Runtime
{
    public interface IRuntimeDesktopStrategy
    {
        /// <summary>
        /// Resolved counterpart of IDesktopStrategy. Only Occurrence stays settable, and it is an
        /// int?.
        /// </summary>
        List<IRuntimeDesktopStrategyCondition> RuntimeConditions { get; }

        IRuntimeDesktopStrategyCondition RunTimeRootCondition { get; }

        /// <summary>
        /// Default value
        /// </summary>
        int? Occurrence { get; set; }
    }
}
