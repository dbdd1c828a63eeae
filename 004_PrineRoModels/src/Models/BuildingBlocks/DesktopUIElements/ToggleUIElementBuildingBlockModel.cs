using System;
using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
    /// <summary>
    /// Building block that toggles a desktop UI element. Its property set matches
    /// InvokeUIElementBuildingBlockModel except for the element property.
    /// </summary>
    public class ToggleUIElementBuildingBlockModel : BuildingBlockBase
    {
        private IEnumerable<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Toggle UI Element";
            // Defaults are a timeout of 10 and a no-change wait of 3, in the same units as the
            // Invoke block uses.
            AddFlowProperties(
                new HeaderFlowProperty(this),

                new DesktopElementBlockFlowProperty(this, true),

                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false, false),

                //OutputParameters. Position
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
                //OutputParameters. Area
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),

                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true, false),

                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),

                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false, false),

                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10d, false),

                // Wait No Change 2-properties block (CheckBox + Number)
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3d,
                    BooleanNumberBlockFlowPropertyKeys.NoChanges)
            );
        }

        /// <summary>
        /// Built on first read and cached; the list keeps the Title value from that first read.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
        {
            Title,
            BuildingBlockSearchByConstants.UI,
            BuildingBlockSearchByConstants.DesktopUI,
        });

        public override IBuildingBlockM Copy(DateTime time)
        {
            // Passing the concrete type lets the copy keep this block's type.
            return CopyBB<ToggleUIElementBuildingBlockModel>(time);
        }
    }
}
