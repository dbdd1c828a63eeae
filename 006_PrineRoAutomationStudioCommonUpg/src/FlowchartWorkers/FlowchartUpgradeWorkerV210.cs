using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Constants;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    internal class FlowchartUpgradeWorkerV210 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly List<string> _findBlocks = new List<string>
        {
            "PrineRo.Models.Models.BuildingBlocks.Module.CustomBuildingBlockM, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Module.GroupBuildingBlockM, PrineRo.Models"
        };
        private string _oldReplacingType = "PrineRo.Models.Models.FlowProperties.HeaderFlowProperty, PrineRo.Models";
        private string _newReplacingType = "PrineRo.Models.Models.FlowProperties.ModuleHeaderFlowProperty, PrineRo.Models";
        public FlowchartUpgradeWorkerV210()
        {
            Version = new System.Version("2.10");
        }

        public void Upgrade(JToken rootToken)
        {
            UpdateCaseModuleBuildingBlocks(rootToken);
        }

        private void UpdateCaseModuleBuildingBlocks(JToken rootToken)
        {
            foreach (var findBlockType in _findBlocks)
            {
                UpdateModuleBuildingBlocksInCase(rootToken, findBlockType, _oldReplacingType, _newReplacingType);
            }

            // Module blocks inside cases are handled first, then the document itself when it is a
            // module, so both nested and top-level headers are retyped.
            UpdateCustomBuildingBlocks(rootToken, _oldReplacingType, _newReplacingType);
        }

        private void UpdateCustomBuildingBlocks(JToken rootToken, string oldReplacingType, string newReplacingType)
        {
            // Only the first root-level "Category" is checked; a document whose category is not
            // Modules is left alone by this step.
            var categories = rootToken.SelectTokens("Category").Select(c => (c as JValue)?.Value);
            var category = categories.FirstOrDefault();
            if (category != null 
                && System.Enum.TryParse(category.ToString(), out BuildingBlockCategoryEnum parsedCategory)
                && parsedCategory == BuildingBlockCategoryEnum.Modules)
            {
               // The second argument is passed as false here exactly as for nested blocks, so both
               // paths visit the same set of flow properties.
               ReplaceProperties(GetFlowproperties(rootToken, false), oldReplacingType, newReplacingType);
            }
        }

        private void UpdateModuleBuildingBlocksInCase(JToken rootToken, string findBlockType, string oldReplacingType, string newReplacingType)
        {
            var findBlocks = GetTokenObjectByPropertyValue(rootToken, "$type", findBlockType, true);
            ReplaceBuldingBlocks(findBlocks, oldReplacingType, newReplacingType);
        }

        private void ReplaceBuldingBlocks(IEnumerable<JToken> buldingBlocks, string oldReplacingType, string newReplacingType)
        {
            foreach (var findBlock in buldingBlocks)
            {
                ReplaceProperties(GetFlowproperties(findBlock, false), oldReplacingType, newReplacingType);
            }
        }

        private void ReplaceProperties(
            IEnumerable<JToken> flowProperties, 
            string oldReplacingType, 
            string newReplacingType)
        {
            foreach (var flowProperty in flowProperties)
            {
                var _type = flowProperty["$type"];
                // The comparison is ordinal and case-sensitive on the full assembly-qualified
                // name; properties of any other type are never touched.
                if (_type != null && _type.ToString().Equals(oldReplacingType))
                {
                    flowProperty["$type"] = newReplacingType;
                }
            }
        }

        public System.Version Version { get; }
    }
}
