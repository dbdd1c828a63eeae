using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.BuildingBlocks.Generators
{
    public class NumberGeneratorBuildingBlockM : BuildingBlockBase
    {

        protected override void OnInitialize()
        {
            Title = "Generate number";

            // Defaults draw from 0 to 100 with Round at 0. The number type choices come from the
            // dictionary named "NumberTypes".
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Min, new LNumber(0), true),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Max, new LNumber(100), true),
                new SignalFlowProperty(this, FlowPropertyType.Value,  SignalFlowPropertyKeys.Result, ConnectorDirectionEnum.Output,true,true),
                new DictionaryFlowProperty(this, "NumberTypes",DictionaryFlowPropertyKeys.NumberType),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Round, new LNumber(0)));
        }

        /// <summary>
        /// Cached on first read, so later Title changes do not reach the keyword list.
        /// </summary>
        public override IEnumerable<string> SearchBy
        {
            get => searchBy ?? (searchBy = new List<string>() { Title, "Random", "Sequence", "Minimum", "Maximum", 
                "Odd", "Even", "Round" });
        }

        /// <summary>
        /// Forwards the timestamp and keeps the concrete type for the copy.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<NumberGeneratorBuildingBlockM>(time);
        }

        private List<string> searchBy;
    }
}
