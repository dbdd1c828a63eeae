using PrineRo.Models.Constants;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    internal class FlowchartUpgradeWorkerV207 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV207()
        {
            Version = new System.Version("2.07");
        }

        public void Upgrade(JToken rootToken)
        {
            ChangeValueInputOutputTypes(rootToken);
        }

        private static void ChangeValueInputOutputTypes(JToken rootToken)
        {
            UpdateCategory(rootToken, "GroupValueInputBuildingBlockM", BuildingBlockCategoryEnum.ValueInputBuildingBlocks);
            UpdateCategory(rootToken, "GroupValueOutputBuildingBlockM", BuildingBlockCategoryEnum.ValueOutputBuildingBlocks);
        }

        private static void UpdateCategory(JToken rootToken, string type, BuildingBlockCategoryEnum category)
        {
            // Matches on the exact assembly-qualified type name, so a block saved under any other
            // namespace or assembly is not recategorised.
            foreach (var inputValue in GetTokenObjectByPropertyValue(rootToken, "$type", $"PrineRo.Models.Models.BuildingBlocks.Miscellaneous.{type}, PrineRo.Models", true))
            {
                // The enum name is stored as a string, so renaming an enum member changes what
                // later loads must parse.
                inputValue["Category"] = category.ToString();
            }
        }

        public System.Version Version { get; }
    }
}
