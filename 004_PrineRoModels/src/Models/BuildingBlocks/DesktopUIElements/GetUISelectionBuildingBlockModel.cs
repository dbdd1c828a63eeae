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
    /// Block titled "Get UI Selection". This class holds configuration only: flow properties,
    /// search keywords and copy.
    /// </summary>
    public class GetUISelectionBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Get UI Selection";

            // The selection-result property sits right after the element property, ahead of Found
            // and NotFound. Unlike the text and number blocks, there is no IsSplitLines,
            // FindFormat or filter here. Timeout defaults to 10, and NoChangesTimeout defaults to
            // 3 together with the WaitNoChanges flag.
            AddFlowProperties(
                                                                      new HeaderFlowProperty(this),

                                                                      new DesktopElementBlockFlowProperty(this, true),

                                                                      DictionaryContentBlockFlowProperty.CreateGetSelectionResultBlock(this, true),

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
        /// The list is built on first read and cached, so it keeps Title as it was then. No verb
        /// keyword is added, so matches come from the title, UI and DesktopUI.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                           {
                                                                      Title,
                                                                      BuildingBlockSearchByConstants.UI,
                                                                      BuildingBlockSearchByConstants.DesktopUI
                                                             });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            // Keep the type argument equal to this class if this file is reused for a new block.
            return CopyBB<GetUISelectionBuildingBlockModel>(time);
        }
    }
}
