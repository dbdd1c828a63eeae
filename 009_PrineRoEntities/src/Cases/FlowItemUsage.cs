using System.Collections.Generic;

namespace PrineRo.Entities.Cases
{
    /// <summary>
    /// The dependencies found for tree items; DependencyItemsCount counts the items that were looked at.
    /// </summary>
    public class FlowItemUsage : List<FlowItemDependency>
    {
        public int DependencyItemsCount { get; set; }
    }
}
