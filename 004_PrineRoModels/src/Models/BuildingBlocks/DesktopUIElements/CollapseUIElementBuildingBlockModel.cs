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
    /// The building block collapses the UI element.
    /// </summary>
    public class CollapseUIElementBuildingBlockModel : BuildingBlockBase
    {
        private IEnumerable<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Collapse UI Element";

            // Same layout as Click UI Element, except that a plain desktop element property
            // replaces the click-and-invoke one, so no click mode is offered. Timeout defaults to
            // 10; the no-changes wait defaults to 3.0.
            AddFlowProperties(new HeaderFlowProperty(this),
                new DesktopElementBlockFlowProperty(this, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false),               
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count,ConnectorDirectionEnum.Output, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3.0d, BooleanNumberBlockFlowPropertyKeys.NoChanges)
            );
        }

        /// <summary>
        /// Built once on first read and cached. It shares the UI constants with Click UI Element,
        /// so both blocks appear for the same search.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ??
                                                        (_searchBy = new List<string>
                                                        {
                                                            Title, BuildingBlockSearchByConstants.UI,
                                                            BuildingBlockSearchByConstants.DesktopUI
                                                        });

        /// <summary>
        /// The type argument must stay this class for the copy to be of the same block type.
        /// </summary>
        public override IBuildingBlockM Copy(DateTime time)
        {
            return this.CopyBB<CollapseUIElementBuildingBlockModel>(time);
        }
    }
}
