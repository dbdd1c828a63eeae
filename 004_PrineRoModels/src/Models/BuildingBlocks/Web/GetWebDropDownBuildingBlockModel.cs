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
    /// Reads a dropdown found through the web element block and reports its index, text and current
    /// value as outputs.
    /// </summary>
    public class GetWebDropDownBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Get Web Dropdown";

            // NotFound is the only execution output here; the rest are value outputs. Timeout
            // defaults to 10, and both optional waits, for DOM changes and for requests, default
            // to 3. Source and BrowserWindow can be connected both as input and as output.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Index, ConnectorDirectionEnum.Output, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Text, ConnectorDirectionEnum.Output, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.CurrentValue, ConnectorDirectionEnum.Output, true),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,ConnectorDirectionEnum.Output,false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, new LNumber(10)),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitDOMChange, NumberFlowPropertyKeys.WaitDOMChangeTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitRequests, NumberFlowPropertyKeys.WaitRequestsTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.Request));
        }

        public override IEnumerable<string> SearchBy
        {
            // Cached on first read together with the Title it had then.
            get => _searchBy ?? (_searchBy = new List<string>() { Title, "Find", "Web" });
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<GetWebDropDownBuildingBlockModel>(time);
        }

        private List<string> _searchBy;
    }
}
