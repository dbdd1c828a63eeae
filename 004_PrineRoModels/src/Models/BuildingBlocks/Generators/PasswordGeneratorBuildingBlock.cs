using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using System.Collections.Generic;
using Newtonsoft.Json;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Generators
{
    /// <summary>
    /// Designer block with a length input, three character-class switches and a single Result value
    /// output.
    /// </summary>
    public class PasswordGeneratorBuildingBlock : BuildingBlockBase
    {
        protected override void OnInitialize()
        {
            Title = "Generate password";

            // Defaults give a 16-character password with uppercase letters and digits but no
            // symbols.
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new NumberFlowProperty(this, NumberFlowPropertyKeys.Length, 16, true),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Result, ConnectorDirectionEnum.Output, true, true),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Uppercase, true),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Numbers, true),
                new BooleanFlowProperty(this, BooleanFlowPropertyKeys.Symbols, false));
        }

        /// <summary>
        /// Keeps the lazily built keyword list out of Newtonsoft.Json output.
        /// </summary>
        [JsonIgnore]
        public override IEnumerable<string> SearchBy
        {
            // Built and cached on first read, so it holds Title as it stood at that moment.
            get => searchBy ?? (searchBy = new List<string>() { Title, "Random", "Sequence", "Password" });
        }

        public override IBuildingBlockM Copy(System.DateTime time)
        {
            return CopyBB<PasswordGeneratorBuildingBlock>(time);
        }

        private List<string> searchBy;
    }
}
