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
    public class GetWebElementAttributeBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            this.Title = "Get Web Attribute";
            // Unlike the other web blocks, there is no element block or browser window signal
            // here. Input comes through Source, which connects both ways. The
            // TypeTextBlockFlowProperty flags are positional, so their order must match its
            // constructor.
            this.AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),
                // Giriş
                new SignalFlowProperty(this, FlowPropertyType.Value,SignalFlowPropertyKeys.Source,ConnectorDirectionEnum.Both,true,true),
                new TypeTextBlockFlowProperty(this,TypeTextBlockFlowPropertyKeys.Text,false,false,true,false,false,true,null,true,false),
                // Çıktı
                new SignalFlowProperty(this, FlowPropertyType.Value,SignalFlowPropertyKeys.Result,
                    ConnectorDirectionEnum.Output, true, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Found,
                    connectorDirection: ConnectorDirectionEnum.Output),
            });
        }

        private List<string> _searchBy;
        
        public override IEnumerable<string> SearchBy
        {
            get
            {
                // Uses "Value" rather than "Find", so a Find search does not list this block.
                if (this._searchBy == null)
                    this._searchBy = new List<string>()
                    {
                        Title,
                        "Value",
                        "Web"
                    };

                return this._searchBy;
            }
        }
        public override IBuildingBlockM Copy(DateTime time)
        {
            return CopyBB<GetWebElementAttributeBuildingBlockModel>(time);
        }
    }
}
