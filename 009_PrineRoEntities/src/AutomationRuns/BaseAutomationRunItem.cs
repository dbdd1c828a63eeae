using System;

namespace PrineRo.Entities.AutomationRuns
{
    public abstract class BaseAutomationRunItem : BaseAsset
    {
        public Guid AutomationRunId { get; set; }

        public Guid FlowId { get; set; }

        /// <summary>
        /// Ticks of the first frame; the revision of the flow that ran is looked up by it.
        /// </summary>
        public long Timestamp { get; set; }
    }
}
