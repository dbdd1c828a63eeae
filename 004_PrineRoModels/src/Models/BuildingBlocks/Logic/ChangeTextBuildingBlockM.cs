namespace PrineRo.Models.Models.BuildingBlocks.Logic
{
    using System.Collections.Generic;
    using PrineRo.Models.Constants;
    using PrineRo.Models.Models.Abstractions;
    using PrineRo.Models.Models.Abstractions.BuildingBlocks;
    using PrineRo.Models.Models.FlowProperties;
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

            // Inputs for every text method are declared together, and each is marked required. The
            // method starts at "Substring". Index, Occurrence and OccurrenceLast default to 1.
            // Count, Length and LengthRight get no default, so Count stays empty on a new block
            // even though Substring is preselected. Result is an output value signal.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               new TypeTextBlockFlowProperty(this, Keys.TypeTextBlockFlowPropertyKeys.Text),
               new DictionaryFlowProperty(this, "TextOperators", new LText("Substring"), Keys.DictionaryFlowPropertyKeys.ChangeTextMethod, true, true, ConnectorDirectionEnum.None),

               new NumberFlowProperty(this, Keys.NumberFlowPropertyKeys.Index, 1d, required: true),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.Count, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.Text2, required: true),

               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.OldValue, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.NewValue, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.Splitter, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.SubText, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.SubTextLast, required: true),

               new NumberFlowProperty(this, Keys.NumberFlowPropertyKeys.Occurrence, 1d, required: true),
               new NumberFlowProperty(this, Keys.NumberFlowPropertyKeys.OccurrenceLast, 1d, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.TrimCharacters, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.PadCharactersLeft, required: true),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.PadCharactersRight, required: true),
               new NumberFlowProperty(this, Keys.NumberFlowPropertyKeys.Length, required: true),
               new NumberFlowProperty(this, Keys.NumberFlowPropertyKeys.LengthRight, required: true),

              new SignalFlowProperty(this, FlowPropertyType.Value, Keys.SignalFlowPropertyKeys.Result, ConnectorDirectionEnum.Output, false, true)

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
