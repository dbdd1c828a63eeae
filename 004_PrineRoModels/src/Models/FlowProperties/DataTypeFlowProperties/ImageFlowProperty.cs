using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Image value held as an LList. The key is fixed to Image, and it connects in both directions.
    /// </summary>
    public class ImageFlowProperty : DataTypeFlowProperty<LList>
    {
        protected ImageFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// isMain defaults to true, as for web elements.
        /// </summary>
        public ImageFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(parentBuildingBlock, ImageFlowPropertyKeys.Image,
            FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Both; }
        }
    }
}
