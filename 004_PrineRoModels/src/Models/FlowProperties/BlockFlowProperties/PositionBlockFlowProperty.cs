using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Expandable position: the position value first, then X and Y numbers.
    /// </summary>
    public class PositionBlockFlowProperty : DataTypeFlowProperty<LPosition>, IBlockFlowPropertyM, IExpandable
    {
        protected PositionBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        public PositionBlockFlowProperty(IBuildingBlockM parentBuildingBlock,
                                            PositionBlockFlowPropertyKeys key,
                                            bool isResult = false,
                                            bool addInputConnector = true,
                                            bool isMain = false,
                                            CaptureTypeEnum captureType = CaptureTypeEnum.Point,
                                            bool isCapturePosition = true)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;
            PositionFlowProperty positionFlowProperty = new PositionFlowProperty(parentBuildingBlock, PositionFlowPropertyKeys.Position, isResult, isMain, captureType, isCapturePosition);
            // A result position never gets an input connector, whatever addInputConnector says.
            if (addInputConnector && !isResult)
            {
                positionFlowProperty.CreateInputConnector<LPosition>();
            }
            FlowProperties.AddFlowProperty(this, positionFlowProperty);

            // Result positions expose X and Y as result numbers. Editable positions get numbers
            // with connectors in both directions.
            if (isResult)
            {
                FlowProperties.AddFlowProperty(this,
                                             new NumberResultFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.X, isMain),
                                             new NumberResultFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.Y, isMain));
            }
            else
            {
                FlowProperties.AddFlowProperty(this,
                                             new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.X, ConnectorDirectionEnum.Both, isMain),
                                             new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.Y, ConnectorDirectionEnum.Both, isMain));
            }
        }

        /// <summary>
        /// Returns this so calls can be chained.
        /// </summary>
        public PositionBlockFlowProperty AddFlowProperty(IFlowPropertyM childFlowProperty)
        {
            FlowProperties.Add(childFlowProperty);
            return this;
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }
        public bool IsExpanded { get; set; }
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
