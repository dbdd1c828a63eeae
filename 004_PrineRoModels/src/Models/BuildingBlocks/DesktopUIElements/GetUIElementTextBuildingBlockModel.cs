using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
    /// <summary>
    /// Block titled "Get UI Text". This class holds configuration only: flow properties, search
    /// keywords and copy.
    /// </summary>
    public class GetUIElementTextBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Get UI Text";

            // This list mirrors the number block, except that it has no separator properties. The
            // filter comes from CreateFilterTextBlock with "Filter" as its last argument, and
            // FindFormat's fourth argument is "text" rather than "number". As in the number block,
            // Found's last argument is true. Timeout defaults to 10, and NoChangesTimeout defaults
            // to 3 alongside the WaitNoChanges flag.
            AddFlowProperties(
                                                                      new HeaderFlowProperty(this),

                                                                      new DesktopElementBlockFlowProperty(this, true),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true, true),
                                                                      new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false, false),

                                                                      new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsSplitLines, false),

                                                                      new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
                                                                      new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true, false),

                                                                      new TokenizedTextFlowProperty(this, TokenizedTextFlowPropertyKeys.FindFormat, false, "text", false, false),
                                                                      new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity, false),

                                                                      DictionaryContentBlockFlowProperty.CreateFilterTextBlock(this, false, "Filter"),

                                                                      DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false, false),

                                                                      new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10d, false),

                                                                      new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3d, BooleanNumberBlockFlowPropertyKeys.NoChanges)
                                                             );
        }

        IEnumerable<string> _searchBy;
        /// <summary>
        /// The list is built on first read and cached, holding Title as it stood then. "Get" is
        /// shared with the number block, so a "Get" search returns both.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                           {
                                                                      Title,
                                                                      "Get",
                                                                      BuildingBlockSearchByConstants.UI,
                                                                      BuildingBlockSearchByConstants.DesktopUI
                                                             });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            // Keep the type argument equal to this class if this file is reused for a new block.
            return CopyBB<GetUIElementTextBuildingBlockModel>(time);
        }
    }
}
