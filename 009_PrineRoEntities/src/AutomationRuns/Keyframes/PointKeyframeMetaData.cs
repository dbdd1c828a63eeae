using System;

namespace PrineRo.Entities.AutomationRuns.Keyframes
{
    public class PointKeyframeMetaData : BaseAssetWithKeyframeId
    {
        public double X { get; set; }

        public double Y { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// A shallow copy with a fresh Id, moved under keyframeId so it can be stored beside the
        /// original without a key clash.
        /// </summary>
        public PointKeyframeMetaData GetCopy(Guid keyframeId)
        {
            var copy = (PointKeyframeMetaData)MemberwiseClone();
            copy.Id = Guid.NewGuid();
            copy.AutomationRunItemKeyframeId = keyframeId;
            return copy;
        }
    }
}
