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
    /// The building block finds an open browser window to work with.
    /// </summary>
    public class UseBrowserWindowBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Use Browser Window";

            // The search method defaults to "By page title". CompareFilter is registered with no
            // default value. BrowserWindow is an output only, NotFound is a separate execution
            // output, and Timeout defaults to 10.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new DictionaryFlowProperty(this, "GetWebWindowMethodDictionary", new LText("By page title"),
                    DictionaryFlowPropertyKeys.Method, true, true, ConnectorDirectionEnum.None),
                new DictionaryFlowProperty(this, "CompareFilter", DictionaryFlowPropertyKeys.CompareFilter, true, true),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
                    ConnectorDirectionEnum.Output, false),
                DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10)
            );
        }

        /// <summary>
        /// Shares "Find" and "Web" with Set Web Dropdown, so a search for either term lists both
        /// blocks.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ??
                                                        (_searchBy = new List<string> { Title, "Find", "Web" });

        /// <summary>
        /// The type argument must stay this class for the copy to be of the same block type.
        /// </summary>
        public override IBuildingBlockM Copy(DateTime time)
        {
            return this.CopyBB<UseBrowserWindowBuildingBlockModel>(time);
        }
    }
}
