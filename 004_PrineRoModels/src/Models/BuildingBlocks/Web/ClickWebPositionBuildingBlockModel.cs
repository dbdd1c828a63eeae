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
    /// Clicks a captured point in the browser window rather than an element, so there is no lookup,
    /// timeout, scroll or NotFound output.
    /// </summary>
    public class ClickWebPositionBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Click Web Position";

            // Position uses point capture. The mouse button defaults to "Left" from the
            // "MouseeSimpleButtonsDouble" dictionary, as in the element click block.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.Position,false , true, true,CaptureTypeEnum.Point),
                new DictionaryFlowProperty(this, "MouseeSimpleButtonsDouble", new LText("Left"), DictionaryFlowPropertyKeys.MouseButton),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow, ConnectorDirectionEnum.Both, true)
                );

        }

        public override IEnumerable<string> SearchBy
        {
            // Shares "Hover" with the element click block, so both appear for that search.
            get => _searchBy ?? (_searchBy = new List<string>() { Title, "Hover", "Position", "Web" });
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<ClickWebPositionBuildingBlockModel>(time);
        }

        private List<string> _searchBy;
    }
}
