namespace PrineRo.Models.Models.BuildingBlocks.DataDriven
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
    /// Defines the <see cref="SendMailBuildingBlockM" />
    /// </summary>
    public class SendMailBuildingBlockM : BuildingBlockBase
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
           // The title is also the first search keyword. It is captured when SearchBy is first
           // read.
           Title = "Send e-mail";

            // SentTo passes true and Subject passes false for the same constructor flag. The Body
            // constructor takes eight positional flags, so their order must be kept when editing.
            // NotSent is an execution signal.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               new TextFlowProperty(this, TextFlowPropertyKeys.SentTo, true),
               new TextFlowProperty(this, TextFlowPropertyKeys.Subject, false),
               new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Body, false, false, true, false, true, false, null, false),
               new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.NotSent, false)


           });
        }

        /// <summary>
        /// Gets the SearchBy
        /// </summary>
        public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>() { Title, "Email", "To", "Subject", "Body", "Sent" });

        /// <summary>
        /// CopyBB is given the concrete type so the copy stays a SendMailBuildingBlockM.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<SendMailBuildingBlockM>(time);
        }
    }
}
