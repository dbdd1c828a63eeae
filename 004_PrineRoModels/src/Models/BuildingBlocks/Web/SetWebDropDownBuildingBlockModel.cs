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

namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    /// <summary>
    /// Selects an item from the dropdown list in the web page by text.
    /// </summary>
    public class SetWebDropDownBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        /// <summary>
        /// Registers the block's inputs and outputs. The web element property gets true while the
        /// drop-down filter and the tokenized text get false.
        /// </summary>
        protected override void OnInitialize()
        {
            Title = "Set Web Dropdown";

            // Timeout defaults to 10. The DOM-change and request waits each default to 3.0, behind
            // their own on/off switches. Source and BrowserWindow accept a connection in and offer
            // one out, while Count and NotFound are outputs only.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this, true),
                DictionaryContentBlockFlowProperty.CreateWebDropDownFilterBlock(this, false),
                new TokenizedTextFlowProperty(this, TokenizedTextFlowPropertyKeys.TokenizedText, false, null, false, false),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
                    ConnectorDirectionEnum.Output, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source,
                    ConnectorDirectionEnum.Both),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Both),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Count,
                    ConnectorDirectionEnum.Output, false),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitDOMChange,
                    NumberFlowPropertyKeys.WaitDOMChangeTimeout, 3.0d, BooleanNumberBlockFlowPropertyKeys.DOMChange),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitRequests,
                    NumberFlowPropertyKeys.WaitRequestsTimeout, 3.0d, BooleanNumberBlockFlowPropertyKeys.Request)
            );
        }

        /// <summary>
        /// Built on first read and then cached, so it keeps the Title held at that moment; a later
        /// Title change does not reach the search terms.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ??
                                                        (_searchBy = new List<string> { Title, "Find", "Web" });

        /// <summary>
        /// The type argument must stay this class for the copy to be of the same block type.
        /// </summary>
        public override IBuildingBlockM Copy(DateTime time)
        {
            return this.CopyBB<SetWebDropDownBuildingBlockModel>(time);
        }
    }
}
