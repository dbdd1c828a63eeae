using System;

namespace PrineRo.Entities.AutomationRuns
{
    public abstract class BaseAutomationRunItemKeyframe : BaseAsset
    {
        /// <summary>
        /// Id of the AutomationRunItem whose log this keyframe is part of.
        /// </summary>
        public Guid AutomationRunItemId { get; set; }
    }
}
