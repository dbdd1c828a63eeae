using System;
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
    /// Drags the element given by the From key onto the one given by the To key. It has no SearchBy
    /// override, so library search uses the base keywords.
    /// </summary>
    public class DragWebElementBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            this.Title = "Drag Web Element";

            // Both element inputs use the same property type, so only their keys tell source from
            // target. Validate starts true.
            this.AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),
                new WebElementBlockFlowProperty(this,WebElementBlockFlowPropertyKeys.DragFromWebElementBlock),
                new WebElementBlockFlowProperty(this,WebElementBlockFlowPropertyKeys.DragToWebElementBlock),
                // En sinyaller
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Both),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Validate, true),
            });
        }

        public override IBuildingBlockM Copy(DateTime time)
        {
            return CopyBB<DragWebElementBuildingBlockModel>(time);
        }
    }
}
