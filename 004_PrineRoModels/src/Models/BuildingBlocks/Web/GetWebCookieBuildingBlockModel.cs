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
using Newtonsoft.Json;

namespace PrineRo.Models.Models.BuildingBlocks.Web
{
    public class GetWebCookieBuildingBlockModel : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            this.Title = "Get Web Cookie";
            // The cookie options come from the shared CreateGetWebCookieBlock factory. The browser
            // window signal connects both ways.
            this.AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),
                DictionaryContentBlockFlowProperty.CreateGetWebCookieBlock(this,true),

                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Both),
            });
        }

        private List<string> _searchBy;

        public override IEnumerable<string> SearchBy
        {
            get
            {
                // Built on first read and then reused. It keeps the Title text of that moment, so
                // a later Title change is not searchable.
                if (this._searchBy == null)
                    this._searchBy = new List<string>()
                    {
                        Title,
                        "Cookie",
                        "Get",
                        "Web"
                    };

                return this._searchBy;
            }
        }
        public override IBuildingBlockM Copy(DateTime time)
        {
            // Each block passes its own class to CopyBB.
            return CopyBB<GetWebCookieBuildingBlockModel>(time);
        }
    }
}
