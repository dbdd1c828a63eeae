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
    /// This step matches text against a regular expression. The method is chosen from a dictionary
    /// content block.
    /// </summary>
    public sealed class RegularExpressionBuildingBlockM : BuildingBlockBase
    {
        /// <summary>
        /// Defines the searchBy
        /// </summary>
        private List<string> searchBy;


        protected override void OnInitialize()
        {
          Title = "Regular expression";

            AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),

                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text),
                new TextFlowProperty(this, TextFlowPropertyKeys.RegularExpression, true),
                DictionaryContentBlockFlowProperty.CreateRegularExpressionMethodBlock(this)
            });
        }

        /// <summary>
        /// This list shares "Update Text", "Substring" and "Replace" with the Change text block's
        /// keywords. It is built once and then kept.
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>() { Title, "Update Text", "Substring", "Replace", "Regular", "Expression", "Match", "Split" });
         
        /// <summary>
        /// CopyBB is given the concrete type so the copy stays a RegularExpressionBuildingBlockM.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<RegularExpressionBuildingBlockM>(time);
        }
    }
}
