using System.Windows;
using PrineRo.Models.Enums;
using PrineRo.Models.Models.Abstractions;

namespace PrineRo.Models.Models.AutomationRuns.KeyframeMetaData
{
    /// <summary>
    /// Immutable screen point attached to a keyframe. The type defaults to Click.
    /// </summary>
    public class PointKeyframeMetaData : IKeyframeMetaData
    {
        public PointKeyframeMetaData ( Point point , PointType type = PointType.Click )
        {
            Point = point;
            Type = type;
        }


        public Point Point { get; }
        public PointType Type { get; }
    }
}
