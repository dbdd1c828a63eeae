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
    /// The building block clicks on the UI element.
    /// </summary>
    public class ClickUIElementBuildingBlockModel : BuildingBlockBase
    {
        /// <summary>
        /// Declared as IEnumerable rather than List as in the web blocks; only the getter below
        /// assigns it.
        /// </summary>
        private IEnumerable<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Click UI Element";

            // The click-and-invoke choice is passed into the desktop element property rather than
            // added on its own, so it is not a separate entry in this list. The result position
            // captures a point and sits beside the result area. Timeout defaults to 10, and the
            // no-changes wait defaults to 3.0 behind its own switch.
            AddFlowProperties(new HeaderFlowProperty(this),
                new DesktopElementExecutePattenBlockFlowProperty(this,
                    DictionaryContentBlockFlowProperty.CreateClickAndInvokeBlock(this, true), true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found,
                    ConnectorDirectionEnum.Output),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
                    ConnectorDirectionEnum.Output, false),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock,
                    true, true, false, CaptureTypeEnum.Point, true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source,
                    ConnectorDirectionEnum.Both),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count,
                    ConnectorDirectionEnum.Output, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges,
                    NumberFlowPropertyKeys.NoChangesTimeout, 3.0d, BooleanNumberBlockFlowPropertyKeys.NoChanges)
            );
        }

        /// <summary>
        /// Uses shared constants for the UI terms, so they match Collapse UI Element and changing a
        /// constant changes both. Cached on first read.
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
            return this.CopyBB<ClickUIElementBuildingBlockModel>(time);
        }
    }
}
