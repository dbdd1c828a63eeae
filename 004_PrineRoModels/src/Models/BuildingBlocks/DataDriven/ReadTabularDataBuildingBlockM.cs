namespace PrineRo.Models.Models.BuildingBlocks.DataDriven
{
    using System.Globalization;
    using PrineRo.Models.Constants;
    using PrineRo.Models.Models.Abstractions;
    using PrineRo.Models.Models.Abstractions.BuildingBlocks;
    using PrineRo.Models.Models.FlowProperties;
    using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
    using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
    using PrineRo.Models.Models.FlowProperties.Keys;

    /// <summary>
    /// This step reads tabular file data. It declares a source, a range, column definitions, a
    /// separator, a NotFound signal and a row result.
    /// </summary>
    public class ReadTabularDataBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Read Excel";

            // The separator default comes from the current culture's list separator. It differs
            // between machines, for example a comma under en-US and a semicolon under de-DE.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               // 1st file
               new DataFileSourceBlockFlowProperty(this, DataFileSourceBlockFlowPropertyKeys.UploadSourceBlock, DataFileFlowPropertyKeys.TabularData, false),

               // 2nd range
               new TabularRangeFlowProperty(this, true),

               // 3rd coldef source
               new TabularColumnsBlockFlowProperty(this, true),

               // 4th CSV Separator
               new TokenizedCharFlowProperty(this, TokenizedCharFlowPropertyKeys.CSVSeparator, CultureInfo.CurrentCulture.TextInfo.ListSeparator, false),

               // 5th not found -> Tabular data
               new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, false),
               // 6th result dict -> Read tabular data
               DictionaryContentBlockFlowProperty.CreateReadTabularRowBlock(this, true)

           });
        }

        /// <summary>
        /// CopyBB is given the concrete type so the copy keeps this class.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<ReadTabularDataBuildingBlockM>(time);
        }
    }
}
