using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Grouping setting with no value of its own, since CanHaveValue is false. It only holds the
    /// pixel and colour precision settings, and each of those is expandable too.
    /// </summary>
    public class ImagePrecisionBlockFlowProperty : FlowPropertyBase, IBlockFlowPropertyM, IExpandable
    {
        private ImagePrecisionBlockFlowProperty()
        {
            CanHaveValue = false;
        }

        public ImagePrecisionBlockFlowProperty(IBuildingBlockM parentBuildingBlock, ImagePrecisionBlockFlowPropertyKeys key)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, false)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = false;

            // Order in the list is pixels first, then colour.
            FlowProperties.AddFlowProperty(this,
                                    new ImagePixelsPrecisionBlockFlowProperty(parentBuildingBlock, ImagePixelsPrecisionBlockFlowPropertyKeys.ImagePixelsPrecision),
                                    new ImageColorPrecisionBlockFlowProperty(parentBuildingBlock, ImageColorPrecisionBlockFlowPropertyKeys.ImageColorPrecision));
        }

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }
}
