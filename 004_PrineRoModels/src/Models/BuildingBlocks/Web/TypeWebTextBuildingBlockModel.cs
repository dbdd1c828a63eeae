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
    /// <summary>
    /// The building block allows the user to type the text by emulating the keyboard into a web element or into
    /// the active element on the page.
    /// </summary>
    public class TypeWebTextBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "Type Web Text";

            // The check box starts unchecked. Typing speed defaults to Fast and has no connector,
            // so it can only be set in the block itself. Source and BrowserWindow accept a
            // connection in and offer one out. No Timeout or NotFound property is registered.
            AddFlowProperties(new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text,
                    true, false, true, true, true, false, null, true, false),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.CheckBox, false),
                new DictionaryFlowProperty(this, "KeySpeed", new LText("Fast"),
                    DictionaryFlowPropertyKeys.KeySpeed, false, false, ConnectorDirectionEnum.None),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Both),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.BrowserWindow,
                    ConnectorDirectionEnum.Both)
            );
        }

        /// <summary>
        /// Cached on first read, so it keeps the Title held at that time.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ??
                                                        (_searchBy = new List<string> { Title, "Type", "Web" });

        /// <summary>
        /// The type argument must stay this class for the copy to be of the same block type.
        /// </summary>
        public override IBuildingBlockM Copy(DateTime time)
        {
            return this.CopyBB<TypeWebTextBuildingBlockModel>(time);
        }
    }
}
