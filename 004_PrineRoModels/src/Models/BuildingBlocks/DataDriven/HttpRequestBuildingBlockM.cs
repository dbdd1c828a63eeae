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
    /// This step calls a web endpoint. It declares a URL, headers, a method, a flag, a timeout, a
    /// response block and a Failed signal.
    /// </summary>
    public class HttpRequestBuildingBlockM : BuildingBlockBase
    {
        /// <summary>
        /// This list is filled on the first read of SearchBy and then kept. A later change to Title
        /// does not reach the keywords.
        /// </summary>
        private List<string> searchBy;

        protected override void OnInitialize()
        {
           Title = "HTTP Request";

            // Timeout defaults to 30 here, while the command-line and database blocks use 10.
            // Failed is an output execution connector.
            AddFlowProperties(new IFlowPropertyM[]
           {
               new HeaderFlowProperty(this),
               new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Url),
               new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Headers),
               DictionaryContentBlockFlowProperty.CreateHttpRequestMethod(this, true),
               new BooleanFlowProperty(this, BooleanFlowPropertyKeys.CheckBox),
               new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 30d),
               new HttpResponseBlockFlowProperty(this, HttpResponseBlockFlowPropertyKeys.HttpResponseBlock, FlowPropertyType.Value, true),
               new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Failed, ConnectorDirectionEnum.Output, false)
           });
        }

 public override IEnumerable<string> SearchBy => searchBy ?? (searchBy = new List<string>() { Title, "Rest Api", "Https", "EndPoint", "Call" });
         
        /// <summary>
        /// CopyBB is given the concrete type so the copy stays an HttpRequestBuildingBlockM.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return this.CopyBB<HttpRequestBuildingBlockM>(time);
        }
    }
}
