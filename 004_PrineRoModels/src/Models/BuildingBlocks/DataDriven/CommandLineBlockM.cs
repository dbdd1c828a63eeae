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
            // Timeout defaults to 10.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               // Write text or open file
               new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text),
               new FolderTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Folder),
               new TextFlowProperty(this, TextFlowPropertyKeys.Name){ OutputConnector = null, IsInSingleLine = true },
               new TextFlowProperty(this, TextFlowPropertyKeys.Password){ OutputConnector = null, IsInSingleLine = true, IsPasswordInputMode = true },
               new DictionaryFlowProperty(this, "CommandLineMethod", new LText("Get as text"), DictionaryFlowPropertyKeys.Method, false, false, ConnectorDirectionEnum.None),

                // Handle results signals
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Line, false),
               new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Index, false),
               new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Completed, false),
               new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Result, false),
               new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Code, false),
               new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect, false),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10d)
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
