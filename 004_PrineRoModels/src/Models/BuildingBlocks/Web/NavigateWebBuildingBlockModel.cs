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

    public class NavigateWebBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Navigate Web";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                DictionaryContentBlockFlowProperty.CreateWebNavigationModeBlock(this, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect, ConnectorDirectionEnum.Output),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10, false)
            );
        }

        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> { Title, "Navigate", "Web" });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<NavigateWebBuildingBlockModel>(time);
        }
    }
}
