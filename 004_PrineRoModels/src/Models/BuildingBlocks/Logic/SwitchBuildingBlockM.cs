namespace PrineRo.Models.Models.BuildingBlocks.Logic
{
    using System.Collections.Generic;
    using PrineRo.Models.Constants;
    using PrineRo.Models.Models.Abstractions;
    using PrineRo.Models.Models.Abstractions.BuildingBlocks;
    using PrineRo.Models.Models.FlowProperties;
    using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
    using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
    using PrineRo.Models.Models.FlowProperties.Keys;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// BuildingBlock that represents SwitchBuildingBlock
    /// </summary>
    public sealed class SwitchBuildingBlockM : BuildingBlockBase
    {
        /// <summary>
        /// Defines the searchBy
        /// </summary>
        private List<string> searchBy;

        /// <summary>
        /// The OnInitialize
        /// </summary>
        protected override void OnInitialize()
        {
           // The title is also the first search keyword, captured when SearchBy is first read.
           Title = "Switch";

            // Unlike most blocks here, the header is declared input-only. NoMatch is an execution
            // signal. The type selector is labelled "Input" but stored under the ComparationType
            // key.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this, ConnectorDirectionEnum.Input),
               new TextFlowProperty(this, TextFlowPropertyKeys.Input, true){CanHaveValue = true},
               new SwitchBlockFlowProperty(this, SwitchBlockFlowPropertyKeys.SwitchBlock, true),
               new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NoMatch, false),
               new DictionaryFlowProperty(this, "CompareOperators", DictionaryFlowPropertyKeys.CompareOperator, false, true),

               new TypeSelectorFlowProperty(this, new LText("Input"), DictionaryFlowPropertyKeys.ComparationType)
           });
        }

        /// <summary>
        /// Gets the SearchBy
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>() { Title, "Equals", "Not Equals", "Greater than", "Less than" });

        /// <summary>
        /// CopyBB is given the concrete type so the copy stays a SwitchBuildingBlockM.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<SwitchBuildingBlockM>(time);
        }
    }
}
