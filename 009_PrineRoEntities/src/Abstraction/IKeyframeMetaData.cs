using System;

namespace PrineRo.Entities.Abstraction
{
    /// <summary>
    /// Extra data shown with a keyframe (a point or an area).
    /// </summary>
    public interface IKeyframeMetaData
    {
    }

    public interface IAutomationRunItemKeyframeMetaData : IKeyframeMetaData
    {
        Guid AutomationRunItemKeyframeId { get; set; }
    }
}
