using System.Collections.Generic;
using PrineRo.Models.Constants;

using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using Newtonsoft.Json;
namespace PrineRo.Models.Models.BuildingBlocks.Web
{

    /// <summary>
    /// Clicks an element found through the web element block and exposes where it was found as both
    /// a position and an area.
    /// </summary>
    public class ClickWebElementBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Click Web Element";

            // Mouse button choices come from the dictionary named "MouseeSimpleButtonsDouble" and
            // default to "Left". NotFound is the only execution output; Found, Index, Visible,
            // ValueA, ValueB and Count are values. Validate is on by default. Timeout defaults to
            // 10, and the DOM-change and request waits default to 3.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this, true),
                new DictionaryFlowProperty(this, "MouseeSimpleButtonsDouble", new LText("Left"),DictionaryFlowPropertyKeys.MouseButton),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock,true, true, false,CaptureTypeEnum.Point,true),
                new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock,true, true, false,false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.ValueA, ConnectorDirectionEnum.Output, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.ValueB, ConnectorDirectionEnum.Output, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Visible, ConnectorDirectionEnum.Output, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Index, ConnectorDirectionEnum.Output, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, new LNumber(10)),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Validate, true),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitDOMChange, NumberFlowPropertyKeys.WaitDOMChangeTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitRequests, NumberFlowPropertyKeys.WaitRequestsTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.Request));
        }

        public override IEnumerable<string> SearchBy
        {
            // "Hover" is a keyword here, so a search for hover also lists this block.
            get => _searchBy ?? (_searchBy = new List<string>() { Title, "Hover", "Web" });
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            // The type argument keeps the copy a ClickWebElementBuildingBlockModel.
            return CopyBB<ClickWebElementBuildingBlockModel>(time);
        }

        private List<string> _searchBy;
    }
}
