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
    /// BuildingBlock that represents sending commandline command
    /// </summary>
    public sealed class CommandLineBlockM : BuildingBlockBase
    {
        /// <summary>
        /// Runs once when the block is set up: it sets the title and declares every input, output
        /// and signal the block exposes.
        /// </summary>
        protected override void OnInitialize()
        {
           Title = "Command-line";

            // Name and Password have no output connector and stay on one line. Password is masked
            // while typed. Method starts at "Get as text" from the CommandLineMethod dictionary.
            // Timeout defaults to 10 and is optional.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               // Write text or open file
               new TypeTextBlockFlowProperty(this, Keys.TypeTextBlockFlowPropertyKeys.Text),
               new FolderTextBlockFlowProperty(this, Keys.TypeTextBlockFlowPropertyKeys.Folder),
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.Name){ OutputConnector = null, IsInSingleLine = true },
               new TextFlowProperty(this, Keys.TextFlowPropertyKeys.Password){ OutputConnector = null, IsInSingleLine = true, IsPasswordInputMode = true },
               new DictionaryFlowProperty(this, "CommandLineMethod", new LText("Get as text"), Keys.DictionaryFlowPropertyKeys.Method, false, false, ConnectorDirectionEnum.None),

                // Handle results signals
                new SignalFlowProperty(this, FlowPropertyType.Value, Keys.SignalFlowPropertyKeys.Line, false),
               new SignalFlowProperty(this, FlowPropertyType.Value, Keys.SignalFlowPropertyKeys.Index, false),
               new SignalFlowProperty(this, FlowPropertyType.Execution, Keys.SignalFlowPropertyKeys.Completed, false),
               new SignalFlowProperty(this, FlowPropertyType.Value, Keys.SignalFlowPropertyKeys.Result, false),
               new SignalFlowProperty(this, FlowPropertyType.Value, Keys.SignalFlowPropertyKeys.Code, false),
               new SignalFlowProperty(this, FlowPropertyType.Execution, Keys.SignalFlowPropertyKeys.Incorrect, false),
               new NumberFlowProperty(this, Keys.NumberFlowPropertyKeys.Timeout, 10d, required: false)
           });
        }

        /// <summary>
        /// CopyBB is given the concrete type so the copy stays a CommandLineBlockM. The time
        /// argument is handed on as received.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<CommandLineBlockM>(time);
        }
    }
}
