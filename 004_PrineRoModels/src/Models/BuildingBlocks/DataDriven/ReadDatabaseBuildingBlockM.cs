namespace PrineRo.Models.Models.BuildingBlocks.DataDriven
{
    using PrineRo.Models.Constants;
    using PrineRo.Models.Models.Abstractions;
    using PrineRo.Models.Models.Abstractions.BuildingBlocks;
    using PrineRo.Models.Models.FlowProperties;
    using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
    using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
    using PrineRo.Models.Models.FlowProperties.Keys;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// This step reads from a database. It declares a connection block, a row reader, an error
    /// signal, a result time and a timeout.
    /// </summary>
    public class ReadDatabaseBuildingBlockM : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Database";

            // ErrorOccured is an output execution signal. Timeout defaults to 10.
            AddFlowProperties(new IFlowPropertyM[]
            {
                new HeaderFlowProperty(this),

                new DatabaseBlockFlowProperty(this, true),
                ReadRowFromDatabaseBlockFlowProperty.CreateReadDatabaseRowBlock(this, true),

                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.ErrorOccured, ConnectorDirectionEnum.Output, false, false),
                new TimeBlockFlowProperty(this, TimeBlockFlowPropertyKeys.ResultTimeBlock, false),

                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10d)
            });
        }

        /// <summary>
        /// CopyBB is given the concrete type so the copy keeps this class.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<ReadDatabaseBuildingBlockM>(time);
        }
    }
}
