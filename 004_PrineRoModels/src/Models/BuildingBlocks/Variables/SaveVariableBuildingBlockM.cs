using System;
using System.Collections.Generic;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.BuildingBlocks.Variables
{
    public class SaveVariableBuildingBlockM : BuildingBlockBase
    {
        private List<string> searchBy;

        protected override void OnInitialize()
        {
            Title = "Set variable";
            // The typed text block supplies the value to store.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TextFlowProperty(this, TextFlowPropertyKeys.Name),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true, false),
                new DictionaryFlowProperty(this, "VariableScope", DictionaryFlowPropertyKeys.Type));
        }

        /// <summary>
        /// The list is built lazily and cached, so it holds Title as it was on first access.
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>
        {
            Title,
            "Save",
            "Store",
            "Value"
        });

        public override IBuildingBlockM Copy(DateTime time)
        {
            // CopyBB is given the concrete type so the copy stays a SaveVariableBuildingBlockM.
            return this.CopyBB<SaveVariableBuildingBlockM>(time);
        }
    }
}
