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
    /// Locates a web element.
    /// </summary>
    public class FindWebElementBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            this.Title = "Find Web Element";
            // The element block uses its default key, unlike the text and number blocks, which
            // pass WebElementBlock. NotFound is the only execution-type output; Found, Index,
            // Visible, Count, ValueA and ValueB are value outputs. Source gives no direction, so
            // it takes the constructor default. Only Validate is given a starting value, true.
            // Timeout defaults to 10, and the DOM-change and request waits to 3 each.
            this.AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this),
                // Çıktı execution signal
                new SignalFlowProperty(this,FlowPropertyType.Value, SignalFlowPropertyKeys.Found,
                    ConnectorDirectionEnum.Output, true, false),
                new SignalFlowProperty(this,FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
                    ConnectorDirectionEnum.Output, false, false),
                // Capture Area Ve Capture Pointa ait bilgiler
                new PositionBlockFlowProperty(this,PositionBlockFlowPropertyKeys.ResultPositionBlock,captureType:CaptureTypeEnum.Point),
                new AreaBlockFlowProperty(this,AreaBlockFlowPropertyKeys.ResultAreaBlock),

                // En sinyaller
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.ValueA,
                    ConnectorDirectionEnum.Output, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.ValueB,
                    ConnectorDirectionEnum.Output, false, false),
                new SignalFlowProperty(this,FlowPropertyType.Value, SignalFlowPropertyKeys.Visible,
                    ConnectorDirectionEnum.Output, false, false),
                new SignalFlowProperty(this,FlowPropertyType.Value, SignalFlowPropertyKeys.Index,
                    ConnectorDirectionEnum.Output, true, false),
                new SignalFlowProperty(this,FlowPropertyType.Value, SignalFlowPropertyKeys.Source),
                new SignalFlowProperty(this, FlowPropertyType.Value,SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Both),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count,
                    ConnectorDirectionEnum.Output, false, false),
                new NumberFlowProperty(this,NumberFlowPropertyKeys.Timeout, new LNumber(10.0)),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Validate, true),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.WaitNotFound),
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
            });
        }

        private List<string> _searchBy;

        public override IEnumerable<string> SearchBy
        {
            get
            {
                // This is the same lazy list as in the other web blocks. The Title is captured on
                // first read, and "Find" and "Web" are shared with the text and number blocks.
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
            return CopyBB<FindWebElementBuildingBlockModel>(time);
        }
    }
}
