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
    /// Block titled "Expand UI Element". This class only declares the block's flow properties,
    /// search keywords and copy. Nothing here touches a desktop element.
    /// </summary>
    public class ExpandUIElementBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Expand UI Element";

            // Found is declared as a Value signal and NotFound as an Execution signal, so the two
            // outcomes use different connector types. Timeout defaults to 10. NoChangesTimeout
            // defaults to 3 and shares one property with the WaitNoChanges flag.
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
        /// The list is built on first read and then cached, so it keeps Title as it was at that
        /// moment. A later change to Title is not picked up. No verb keyword is added, so searches
        /// match only the title and the UI and DesktopUI keywords.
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
            return CopyBB<ExpandUIElementBuildingBlockModel>(time);
        }
    }
}
