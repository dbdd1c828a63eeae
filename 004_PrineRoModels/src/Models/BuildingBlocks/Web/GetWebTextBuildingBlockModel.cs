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
using Newtonsoft.Json;

namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    /// <summary>
    /// Reads text from a web element found through the element block.
    /// </summary>
    public class GetWebTextBuildingBlockModel : BuildingBlockBase
    {

        protected override void OnInitialize()
        {
            this.Title = "Get Web Text";
            // Shares its layout with Get Web Number. That block differs in its FindFormat default
            // ("number" there, "text" here), its separators and a number filter. Found is a value
            // output while NotFound is the execution output. Timeout defaults to 10. The DOM-change
            // and request waits each pair a switch with a timeout of 3.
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
                new TokenizedTextFlowProperty(this,TokenizedTextFlowPropertyKeys.FindFormat,false,"text",false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.IsCaseSensitivity),
                DictionaryContentBlockFlowProperty.CreateFilterTextBlock(this),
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
                    key: BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this,
                    BooleanFlowPropertyKeys.WaitRequests,
                    NumberFlowPropertyKeys.WaitRequestsTimeout,
                    new LNumber(3),
                    key: BooleanNumberBlockFlowPropertyKeys.Request),

            });
        }

        private List<string> _searchBy;

        public override IEnumerable<string> SearchBy
        {
            get
            {
                // Created once on first read and then reused, so it keeps the Title in effect at
                // that moment.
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
            return CopyBB<GetWebTextBuildingBlockModel>(time);
        }
    }
}
