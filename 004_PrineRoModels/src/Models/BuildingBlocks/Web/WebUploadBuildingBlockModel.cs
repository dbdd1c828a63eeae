using System.Collections.Generic;
using PrineRo.Models.Constants;

using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using Newtonsoft.Json;
namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    /// <summary>
    /// Sends a file to a web element. The file comes from the data-file source block stored under
    /// the UploadDataFile key.
    /// </summary>
    public class WebUploadBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Web File Upload";

            // Uses the same element lookup, occurrence, timeout and wait settings as the dropdown
            // block, plus a scroll block and a Found value output. NotFound is an execution
            // output, while Found is a value output. Timeout defaults to 10, and the DOM-change
            // and request waits default to 3 each.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this, true),
                new DataFileSourceBlockFlowProperty(this, DataFileSourceBlockFlowPropertyKeys.UploadSourceBlock, DataFileFlowPropertyKeys.UploadDataFile, false, true, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found, ConnectorDirectionEnum.Output, true),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, ConnectorDirectionEnum.Output, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count, ConnectorDirectionEnum.Output, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, new LNumber(10)),
                DictionaryContentBlockFlowProperty.CreateScrollBlock(this),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitDOMChange, NumberFlowPropertyKeys.WaitDOMChangeTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitRequests, NumberFlowPropertyKeys.WaitRequestsTimeout, new LNumber(3), BooleanNumberBlockFlowPropertyKeys.Request));
        }

        public override IEnumerable<string> SearchBy
        {
            // Lazily cached; only Title and "Web" make this block searchable.
            get => _searchBy ?? (_searchBy = new List<string>() { Title, "Web" });
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<WebUploadBuildingBlockModel>(time);
        }

        private List<string> _searchBy;
    }
}
