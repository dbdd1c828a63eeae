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
    /// BuildingBlock that represents text manipulation
    /// </summary>
    public class ChangeTextBuildingBlockM : BuildingBlockBase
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
           Title = "Change text";

            // Inputs for every text method are declared together. The method starts at
            // "Substring". Index, Occurrence and OccurrenceLast default to 1.
            // Count, Length and LengthRight get no default, so Count stays empty on a new block
            // even though Substring is preselected. Result is an output value signal.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text),
               new DictionaryFlowProperty(this, "TextOperators", new LText("Substring"), DictionaryFlowPropertyKeys.ChangeTextMethod, true, true, ConnectorDirectionEnum.None),

               new NumberFlowProperty(this, NumberFlowPropertyKeys.Index, 1d),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.Count),
               new TextFlowProperty(this, TextFlowPropertyKeys.Text2),

               new TextFlowProperty(this, TextFlowPropertyKeys.OldValue),
               new TextFlowProperty(this, TextFlowPropertyKeys.NewValue),
               new TextFlowProperty(this, TextFlowPropertyKeys.Splitter),
               new TextFlowProperty(this, TextFlowPropertyKeys.SubText),
               new TextFlowProperty(this, TextFlowPropertyKeys.SubTextLast),

               new NumberFlowProperty(this, NumberFlowPropertyKeys.Occurrence, 1d),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.OccurrenceLast, 1d),
               new TextFlowProperty(this, TextFlowPropertyKeys.TrimCharacters),
               new TextFlowProperty(this, TextFlowPropertyKeys.PadCharactersLeft),
               new TextFlowProperty(this, TextFlowPropertyKeys.PadCharactersRight),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.Length),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.LengthRight),

              new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Result, ConnectorDirectionEnum.Output, false, true)

           });
        }

        /// <summary>
        /// Gets the SearchBy
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>() { Title, "Update Text", "Substring", "Replace", "Concat", "Uppercase", "Lowercase", "Trim", "Index", "Length", "Pad" });

        /// <summary>
        /// CopyBB is given the concrete type so the copy stays a ChangeTextBuildingBlockM.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<ChangeTextBuildingBlockM>(time);
        }
    }
}
