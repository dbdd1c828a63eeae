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

    public class RunWebJavascriptBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Run Web Javascript";
            AddFlowProperties
            (
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, true, false, true, false, true,false,null, true),
                new ColumnsBlockFlowProperty(this, FlowPropertyType.Value, ColumnsBlockFlowPropertyKeys.Columns, ConnectorDirectionEnum.None, false, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Result, ConnectorDirectionEnum.Output, true, false),
                new TypeSelectorFlowProperty(this, (LText)"PrineRo.Models.Models.LDataTypes.LSignal", DictionaryFlowPropertyKeys.ComparationType, false, true, true, false),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true, false)
            );
        }

        /// <summary>
        /// "js" and "JS" are both listed. Keep both unless the search is known to ignore case.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string> { Title, "Javascript", "Web", "js", "JS" });

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<RunWebJavascriptBuildingBlockModel>(time);
        }

    }
}
