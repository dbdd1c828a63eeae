using PrineRo.Common.BusinessEntites;
using PrineRo.Models.Models.Abstractions;

namespace PrineRo.Models.Models.AutomationRuns.KeyframeMetaData
{
    /// <summary>
    /// Immutable once built: both values are set only in the constructor.
    /// </summary>
    public class RectKeyframeMetaData : IKeyframeMetaData
    {
        /// <summary>
        /// MetaDataType defaults to Result when the caller gives none.
        /// </summary>
        public RectKeyframeMetaData(CustomRectangle rect, MetaDataTypeEnum metaDataType = MetaDataTypeEnum.Result)
        {
            Rect = rect;
            MetaDataType = metaDataType;
        }

        public CustomRectangle Rect { get; }
        public MetaDataTypeEnum MetaDataType { get; }
    }
}
