using System;

namespace PrineRo.Entities.AutomationRuns.Keyframes
{
    public class RectKeyframeMetaData : BaseAssetWithKeyframeId
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public int MetaDataType { get; set; }

        /// <summary>
        /// A shallow copy: X, Y, Width, Height and MetaDataType are kept, while Id is new and the
        /// row points at keyframeId.
        /// </summary>
        public RectKeyframeMetaData GetCopy(Guid keyframeId)
        {
            var copy = (RectKeyframeMetaData)MemberwiseClone();
            copy.Id = Guid.NewGuid();
            copy.AutomationRunItemKeyframeId = keyframeId;
            return copy;
        }
    }
}
