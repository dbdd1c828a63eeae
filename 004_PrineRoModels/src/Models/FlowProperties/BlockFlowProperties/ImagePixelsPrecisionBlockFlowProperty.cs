using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Expandable number setting for image pixel precision. Its only child is a dictionary
    /// property.
    /// </summary>
    public class ImagePixelsPrecisionBlockFlowProperty : DataTypeFlowProperty<LNumber>, IBlockFlowPropertyM, IExpandable
    {
        /// <summary>
        /// Sets CanHaveValue the same way the public constructor does, so an instance made without
        /// arguments behaves the same.
        /// </summary>
        private ImagePixelsPrecisionBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        public ImagePixelsPrecisionBlockFlowProperty(IBuildingBlockM parentBlock, ImagePixelsPrecisionBlockFlowPropertyKeys key)
            : base(parentBlock, key, FlowPropertyType.Value, false)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;

            FlowProperties.AddFlowProperty(this,
                                          new DictionaryFlowProperty(parentBlock, "ImageRecognitionPixelPrecisions", new LText("PixelPerfect"), DictionaryFlowPropertyKeys.ImagePixelsPrecision, false, false, ConnectorDirectionEnum.None));
        }

        /// <summary>
        /// The attribute is only metadata. The property starts false because bool defaults to
        /// false.
        /// </summary>
        [DefaultValue(false)]
        public bool IsExpanded { get; set; }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
