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
using System.Globalization;

namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
    /// <summary>
    /// Block titled "Get UI Number". This class holds configuration only: flow properties, search
    /// keywords and copy.
    /// </summary>
    public class GetUIElementNumberBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Get UI Number";

            // The group and decimal separator defaults are read from the current culture's
            // NumberFormatInfo each time OnInitialize runs. For example, en-US gives "," for
            // groups and "." for decimals, while de-DE gives "." and ",". A flow therefore starts
            // with different defaults on machines set to different cultures. Found's last argument
            // is true here, unlike the find and expand blocks. Timeout defaults to 10 and
            // NoChangesTimeout to 3.
            AddFlowProperties(
                                                                      new HeaderFlowProperty(this),

                                                                      new DesktopElementBlockFlowProperty(this, true),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true, true),
                                                                      new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false, false),

                                                                      new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsSplitLines, false),

                                                                      new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false, CaptureTypeEnum.Point, true),
                                                                      new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true, false),

                                                                      new TokenizedTextFlowProperty(this, TokenizedTextFlowPropertyKeys.FindFormat, false, "number", false, false),
                                                                      new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity, false),

                                                                      new NumberGroupSeparatorFlowProperty(this, TextFlowPropertyKeys.GroupSeparator, false){ DefaultValue = new LText(NumberFormatInfo.CurrentInfo.NumberGroupSeparator), IsInSingleLine = true },
                                                                      new TextFlowProperty(this, TextFlowPropertyKeys.DecimalSeparator, false){ DefaultValue = new LText(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), IsInSingleLine = true },

                                                                      DictionaryContentBlockFlowProperty.CreateFilterNumberBlock(this),

                                                                      DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),

                                                                      new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false, false),

                                                                      new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10d, false),

                                                                      new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3d, BooleanNumberBlockFlowPropertyKeys.NoChanges)
                                                             );
        }

        IEnumerable<string> _searchBy;
        /// <summary>
        /// The list is built on first read and cached, so it keeps Title as it was then. "Get" is
        /// shared with the text block, so a "Get" search lists both blocks.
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
            return CopyBB<GetUIElementNumberBuildingBlockModel>(time);
        }
    }
}
