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
    /// Expandable number setting for image colour precision. Its only child is a dictionary
    /// property with its own key.
    /// </summary>
    public class ImageColorPrecisionBlockFlowProperty : DataTypeFlowProperty<LNumber>, IBlockFlowPropertyM, IExpandable
    {
        /// <summary>
        /// Sets CanHaveValue the same way the public constructor does, so an instance made without
        /// arguments behaves the same.
        /// </summary>
        private ImageColorPrecisionBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        public ImageColorPrecisionBlockFlowProperty(IBuildingBlockM parentBlock, ImageColorPrecisionBlockFlowPropertyKeys key)
            : base(parentBlock, key, FlowPropertyType.Value, false)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;

            // The child dictionary defaults to "PixelPerfect" and has connector direction None, so
            // it cannot be wired to other blocks.
            FlowProperties.AddFlowProperty(this,
                                          new DictionaryFlowProperty(parentBlock, "ImageRecognitionColorPrecisions", new LText("PixelPerfect"), DictionaryFlowPropertyKeys.ImageColorPrecision, false, false, ConnectorDirectionEnum.None));
        }

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
