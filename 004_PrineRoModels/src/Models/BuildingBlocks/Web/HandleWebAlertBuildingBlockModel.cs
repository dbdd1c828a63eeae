namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    using System.Collections.Generic;
    using Abstractions.BuildingBlocks;
    using Abstractions;
    using LDataTypes;
    using FlowProperties;
    using Constants;
    using FlowProperties.Keys;
    using FlowProperties.DataTypeFlowProperties;
    using FlowProperties.BlockFlowProperties;

    /// <summary>
    /// Block for answering a browser alert. Its connectors and defaults are all declared in
    /// OnInitialize, and the timeout defaults to 10 when left unset.
    /// </summary>
    public class HandleWebAlertBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Handle Web Alert";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                DictionaryContentBlockFlowProperty.CreateHandleAlertWebBlock(this, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Output, true, false),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false)
            );
        }

        /// <summary>
        /// Built on first read and reused afterwards, so Title is taken at that moment; a later
        /// Title change will not reach the keywords.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> {Title, "Accept",  "Dismiss", "Authentificate", "Send", "Text", "Web"});

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<HandleWebAlertBuildingBlockModel>(time);
        }
    }
}
