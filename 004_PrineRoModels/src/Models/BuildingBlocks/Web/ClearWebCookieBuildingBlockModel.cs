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
    /// Clears cookies in a browser window. Its settings live in the content block built by
    /// CreateClearWebCookieBlock.
    /// </summary>
    public class ClearWebCookieBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Clear Web Cookie";

            // No element lookup is involved; BrowserWindow is the only connector, usable as input
            // and as output.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                DictionaryContentBlockFlowProperty.CreateClearWebCookieBlock(this,true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true));
        }

        public override IEnumerable<string> SearchBy
        {
            // Cached on first read with the Title it had then.
            get => _searchBy ?? (_searchBy = new List<string>() { Title, "Cookie", "Web" });
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<ClearWebCookieBuildingBlockModel>(time);
        }

        private List<string> _searchBy;
    }
}
