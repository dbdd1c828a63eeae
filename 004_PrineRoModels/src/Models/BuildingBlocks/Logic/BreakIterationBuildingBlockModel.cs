namespace PrineRo.Models.Models.BuildingBlocks.Logic
{
    using PrineRo.Models.Constants;
    using PrineRo.Models.Models.Abstractions;
    using PrineRo.Models.Models.Abstractions.BuildingBlocks;
    using PrineRo.Models.Models.FlowProperties;
    using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
    using PrineRo.Models.Models.FlowProperties.Keys;

    /// <summary>
    /// BuildingBlock that represents loop breaking
    /// </summary>
    public class BreakIterationBuildingBlockModel : BuildingBlockBase
    {
        /// <summary>
        /// The OnInitialize
        /// </summary>
        protected override void OnInitialize()
        {
           Title = "Break iteration";

            // The header is input-only. The break type comes from the BreakIterationType
            // dictionary, starts at "Current" and has no connector.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this, ConnectorDirectionEnum.Input),
               new DictionaryFlowProperty(this, "BreakIterationType", "Current", DictionaryFlowPropertyKeys.BreakIterationType, true, false, ConnectorDirectionEnum.None)
           });
        }

        /// <summary>
        /// CopyBB is given the concrete type so the copy stays a BreakIterationBuildingBlockModel.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<BreakIterationBuildingBlockModel>(time);
        }
    }
}
