using System;
using System.Collections.Generic;
using System.Globalization;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    /// <summary>
    /// Sealed, unlike the other web blocks. It mirrors Get Web Text, but uses "number" as the
    /// FindFormat default, adds group and decimal separators, and has a number filter in place of
    /// the text filter.
    /// </summary>
    public sealed class GetWebNumberBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            this.Title = "Get Web Number";
            // The separator defaults come from NumberFormatInfo.CurrentInfo when the block
            // initializes, so they follow the culture of the thread at that point. For example,
            // en-US gives "," for groups and "." for decimals, and de-DE the reverse. Both
            // separators are shown on a single line.
            this.AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this,WebElementBlockFlowPropertyKeys.WebElementBlock),
                // Çıktı execution signal
                new SignalFlowProperty(this, FlowPropertyType.Value,SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Execution,SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false, false),
                // Capture Area Ve Capture Pointa ait bilgiler
                new PositionBlockFlowProperty(this,PositionBlockFlowPropertyKeys.ResultPositionBlock,captureType:CaptureTypeEnum.Point),
                new AreaBlockFlowProperty(this,AreaBlockFlowPropertyKeys.ResultAreaBlock),
                // En sinyaller
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source,ConnectorDirectionEnum.Both),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Both),
                new TokenizedTextFlowProperty(this,TokenizedTextFlowPropertyKeys.FindFormat,false,"number",false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity),
                new NumberGroupSeparatorFlowProperty(this,TextFlowPropertyKeys.GroupSeparator,false){DefaultValue = new LText(NumberFormatInfo.CurrentInfo.NumberGroupSeparator),IsInSingleLine = true},
                new TextFlowProperty(this,TextFlowPropertyKeys.DecimalSeparator,false){DefaultValue = new LText(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator),IsInSingleLine = true},
                DictionaryContentBlockFlowProperty.CreateFilterNumberBlock(this),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count,
                    ConnectorDirectionEnum.Output, false, false),
                new NumberFlowProperty(this,NumberFlowPropertyKeys.Timeout, new LNumber(10.0)),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement),
                new BooleanNumberBlockFlowProperty(this,
                    BooleanFlowPropertyKeys.WaitDOMChange,
                    NumberFlowPropertyKeys.WaitDOMChangeTimeout,
                    new LNumber(3),
                    key:BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this,
                    BooleanFlowPropertyKeys.WaitRequests,
                    NumberFlowPropertyKeys.WaitRequestsTimeout,
                    new LNumber(3),
                    key:BooleanNumberBlockFlowPropertyKeys.Request),
            }
            );
        }

        private List<string> _searchBy;

        public override IEnumerable<string> SearchBy
        {
            get
            {
                // Lazy and cached, so later Title changes are not reflected. The keywords match
                // Get Web Text and Find Web Element, so a "Find" search lists all three.
                if (this._searchBy == null)
                    this._searchBy = new List<string>()
                    {
                        Title,
                        "Find",
                        "Web"
                    };

                return this._searchBy;
            }
        }
        
        public override IBuildingBlockM Copy(DateTime time)
        {
            return CopyBB<GetWebNumberBuildingBlockModel>(time);
        }
    }
}
