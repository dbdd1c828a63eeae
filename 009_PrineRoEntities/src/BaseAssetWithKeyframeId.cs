using System;
using PrineRo.Entities.Abstraction;

namespace PrineRo.Entities
{
    /// <summary>
    /// A keyframe metadata row; AutomationRunItemKeyframeId is the keyframe it belongs to.
    /// </summary>
    public abstract class BaseAssetWithKeyframeId : BaseAsset, IAutomationRunItemKeyframeMetaData
    {
        public Guid AutomationRunItemKeyframeId { get; set; }
    }
}
