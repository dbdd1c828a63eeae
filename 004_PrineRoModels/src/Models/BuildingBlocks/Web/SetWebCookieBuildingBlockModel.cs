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
    /// Every input here is optional (first flag false), apart from the shared browser window
    /// connector.
    /// </summary>
    public class SetWebCookieBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Set Web Cookie";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Headers, false, false, true, false, false, false, null, true),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true),
                new DateTimeBlockFlowProperty(this, DateTimeBlockFlowPropertyKeys.DateTimeBlock, false),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Query, false, false, true, false, false, false, null),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Url, false, false, true, false, false, false, null),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false)
            );
        }

        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> { Title, "Cookie", "Set" , "Web" });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<SetWebCookieBuildingBlockModel>(time);
        }
    }
}
