using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Dictionaries.Library;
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
    /// The building block starts a web browser window.
    /// </summary>
    public class StartWebBrowserBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Start Web Browser";

            // Chrome is the default browser and Normal the default window mode. The browser choice
            // has an input connector; the window mode has none. BrowserWindow is only an output
            // here, unlike the blocks that take it in both directions.
            AddFlowProperties(new HeaderFlowProperty(this),
                new DictionaryFlowProperty(this, "WebBrowser",
                    new LText("Chrome"),
                    DictionaryFlowPropertyKeys.StartAction, true, true, ConnectorDirectionEnum.Input),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Url, false, false,
                    true, false, true, false, null, true, false),
                new DictionaryFlowProperty(this, "WindowMode",
                    new LText("Normal"),
                    DictionaryFlowPropertyKeys.Mode, false, true, ConnectorDirectionEnum.None),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false,
                    true, false, true, false, null, false, false),
                DictionaryContentBlockFlowProperty.CreateBrowserEmulationModeBlock(this),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect,
                    ConnectorDirectionEnum.Output, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Output, true),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10)
            );
        }

        /// <summary>
        /// Adds every key of WindowModeDictionary to the search terms, so any window mode name
        /// finds this block. ToList copies the keys once, so modes added to the dictionary later
        /// are not searchable.
        /// </summary>
        public override IEnumerable<string> SearchBy =>
            _searchBy ?? (_searchBy = new List<string> { Title, "Start", "Web" }.Concat(WindowModeDictionary.Dictionary.Keys
                                                      ).ToList());

        /// <summary>
        /// The type argument must stay this class for the copy to be of the same block type.
        /// </summary>
        public override IBuildingBlockM Copy(DateTime time)
        {
            return this.CopyBB<StartWebBrowserBuildingBlockModel>(time);
        }
    }
}
