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
    /// Building block that runs a pattern method on a desktop UI element. Its outputs (found,
    /// position, area, source, count) match the Toggle block.
    /// </summary>
    public class InvokeUIElementBuildingBlockModel : BuildingBlockBase
    {
        private IEnumerable<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Invoke UI Element";
            // The element property holds the pattern-methods dictionary block. Timeout defaults to
            // 10 and the no-change wait to 3.
            AddFlowProperties(
                new HeaderFlowProperty(this),

                new DesktopElementExecutePattenBlockFlowProperty(this, DictionaryContentBlockFlowProperty.CreateDesktopElementPatternMethodsBlock(this, true), true),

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
        /// Unlike the Toggle block, "Find" is also a search term here. The list is cached on first
        /// read.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
        {
            Title,
            "Find",
            BuildingBlockSearchByConstants.UI,
            BuildingBlockSearchByConstants.DesktopUI,
        });

        public override IBuildingBlockM Copy(DateTime time)
        {
            // Passing the concrete type lets the copy keep this block's type.
            return CopyBB<InvokeUIElementBuildingBlockModel>(time);
        }
    }
}
