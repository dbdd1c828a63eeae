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
    /// Expandable number setting for image scale precision. Its only child is a dictionary
    /// property, so expanding it shows that one choice.
    /// </summary>
    public class ImageScalePrecisionBlockFlowProperty : DataTypeFlowProperty<LNumber>, IBlockFlowPropertyM, IExpandable
    {
        /// <summary>
        /// Sets CanHaveValue the same way the public constructor does, so an instance made without
        /// arguments behaves the same.
        /// </summary>
        private ImageScalePrecisionBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        public ImageScalePrecisionBlockFlowProperty(IBuildingBlockM parentBlock, ImageScalePrecisionBlockFlowPropertyKeys key)
            : base(parentBlock, key, FlowPropertyType.Value, false)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;

            // The child dictionary defaults to "PixelPerfect" and has connector direction None, so
            // it cannot be wired to other blocks.
            FlowProperties.AddFlowProperty(this,
                                          new DictionaryFlowProperty(parentBlock, "ImageRecognitionScalePrecisions", new LText("PixelPerfect"), DictionaryFlowPropertyKeys.ImageScalePrecision, false, false, ConnectorDirectionEnum.None));
        }

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
