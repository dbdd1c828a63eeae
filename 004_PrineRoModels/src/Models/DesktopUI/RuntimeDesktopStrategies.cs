using System.Collections.Generic;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.Models.Models.DesktopUI
{
    /// <summary>
    /// Holds conditions with the dynamic fields already resolved. The list is kept by reference,
    /// not copied.
    /// </summary>
    public class RuntimeDesktopStrategies : IRuntimeDesktopStrategy
    {
        public RuntimeDesktopStrategies(
            IRuntimeDesktopStrategyCondition runTimeRootCondition,
            List<IRuntimeDesktopStrategyCondition> runtimeConditions, int? occurrence)
        {
            RunTimeRootCondition = runTimeRootCondition;
            RuntimeConditions = runtimeConditions;
            Occurrence = occurrence;
        }

        public List<IRuntimeDesktopStrategyCondition> RuntimeConditions { get; }
        public IRuntimeDesktopStrategyCondition RunTimeRootCondition { get; }
        public int? Occurrence { get; set; }
    }
}
