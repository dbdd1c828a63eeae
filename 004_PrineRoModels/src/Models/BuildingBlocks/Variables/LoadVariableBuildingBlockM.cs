using System;
using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.BuildingBlocks.Variables
{
    public class LoadVariableBuildingBlockM : BuildingBlockBase
    {
        private List<string> searchBy;

        protected override void OnInitialize()
        {
            Title = "Get variable";
            // Result is an output.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TextFlowProperty(this, TextFlowPropertyKeys.Name),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Result, ConnectorDirectionEnum.Output),
                new DictionaryFlowProperty(this, "VariableScope", DictionaryFlowPropertyKeys.Type),
                new TextFlowProperty(this, TextFlowPropertyKeys.Default)
            );
        }

        /// <summary>
        /// The search terms are built once on first access. Title is captured at that moment, so a
        /// later title change is not reflected.
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>
        {
            Title,
            "Load",
            "Store",
            "Value"
        });

        public override IBuildingBlockM Copy(DateTime time)
        {
            // CopyBB is given the concrete type so the copy stays a LoadVariableBuildingBlockM.
            return this.CopyBB<LoadVariableBuildingBlockM>(time);
        }
    }
}
