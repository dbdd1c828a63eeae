using System.Collections.Generic;
using System.ComponentModel;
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
    /// Expandable screen area made of the area value, then a position and a size.
    /// </summary>
    public class AreaBlockFlowProperty : DataTypeFlowProperty<LArea>, IBlockFlowPropertyM, IExpandable
    {
        private AreaBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        public AreaBlockFlowProperty(IBuildingBlockM parentBuildingBlock,
                                        AreaBlockFlowPropertyKeys key,
                                        bool isResult = false,
                                        bool addInputConnector = true,
                                        bool isMain = false,
                                        bool isOffset = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;
            AreaFlowProperty areaFlowProperty = new AreaFlowProperty(parentBuildingBlock, AreaFlowPropertyKeys.Area, isResult, isMain)
            { ParentFlowProperty = this };
            // A result area never gets an input connector, even when addInputConnector is true.
            if (addInputConnector && !isResult)
            {
                areaFlowProperty.CreateInputConnector<LArea>();
            }

            // The position and size children always get addInputConnector true. isOffset switches
            // their capture types from Point and Size to Offset and ResultSize.
            FlowProperties.AddFlowProperty(this,
                                areaFlowProperty,
                                new PositionBlockFlowProperty(parentBuildingBlock, PositionBlockFlowPropertyKeys.Position, isResult, true, isMain, isOffset ? CaptureTypeEnum.Offset : CaptureTypeEnum.Point, true),
                                new PositionBlockFlowProperty(parentBuildingBlock, PositionBlockFlowPropertyKeys.Size, isResult, true, isMain, isOffset ? CaptureTypeEnum.ResultSize : CaptureTypeEnum.Size, true));
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
