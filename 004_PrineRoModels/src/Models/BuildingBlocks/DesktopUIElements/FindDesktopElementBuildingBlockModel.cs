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
    /// Block titled "Find UI Element". This class only declares the block's flow properties, search
    /// keywords and copy. No element lookup runs here.
    /// </summary>
    public class FindDesktopElementBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Find UI Element";

            // The property set and order match the expand block. Found is a Value signal and
            // NotFound an Execution signal. Timeout defaults to 10. NoChangesTimeout defaults to 3
            // and is paired with the WaitNoChanges flag in one property.
            AddFlowProperties(
                                                                      new HeaderFlowProperty(this),

                                                                      new DesktopElementBlockFlowProperty(this, true),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true, false),
                                                                      new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false, false),

                                                                      new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
                                                                      new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true, false),

                                                                      DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false, false),

                                                                      new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10d, false),

                                                                      new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3d, BooleanNumberBlockFlowPropertyKeys.NoChanges)
                                                             );
        }

        IEnumerable<string> _searchBy;
        /// <summary>
        /// The list is built on first read and cached, so it holds Title as it stood then. "Find"
        /// is added as an extra keyword, so the block also turns up for that verb.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                           {
                                                                      Title,
                                                                      "Find",
                                                                      BuildingBlockSearchByConstants.UI,
                                                                      BuildingBlockSearchByConstants.DesktopUI
                                                             });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            // Keep the type argument equal to this class if this file is reused for a new block.
            return CopyBB<FindDesktopElementBuildingBlockModel>(time);
        }
    }
}
