using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    class FlowchartUpgradeWorkerV211 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly string _findBlock = "PrineRo.Models.Models.BuildingBlocks.Web.NavigateWebBuildingBlockModel, PrineRo.Models";
        private string _urlFlowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty, PrineRo.Models";

        public FlowchartUpgradeWorkerV211()
        {
            Version = new System.Version("2.11");
        }

        public void Upgrade(JToken rootToken)
        {
            AddWebNavigationModeFlowProperty(rootToken);
        }

        private void AddWebNavigationModeFlowProperty(JToken rootToken)
        {
            var navigateBlocks = GetTokenObjectByPropertyValue(rootToken, "$type", _findBlock, true);
            if (navigateBlocks != null)
            {
                if (navigateBlocks.Any())
                {
                    var allIds = GetPropertyValue(rootToken, "$id");
                    // Ids for new objects continue from the largest numeric "$id" in the document,
                    // so "$ref" links cannot collide with existing ones.
                    var maxId = allIds.Select(c => long.Parse(c.ToString())).Max();

                    foreach (var navigateBlock in navigateBlocks)
                    {
                        if (navigateBlock["FlowProperties"] is JArray flowProperties)
                        {
                            JToken oldUrlProperty = null;

                            // Only the first text property of the given type is treated as the
                            // URL; any later ones stay where they are.
                            foreach (var fp in flowProperties)
                            {
                                if (fp["$type"] is JValue typeValue && typeValue.Value != null &&
                                    typeValue.Value.Equals(_urlFlowPropertyType))
                                {
                                    oldUrlProperty = fp;
                                    break;
                                }
                            }
                            if (oldUrlProperty != null)
                            {
                                // Skips blocks that already hold a NavigationMode dictionary, so a
                                // repeat run does not add it twice; the text property then stays
                                // where it is.
                                if (!flowProperties.Any(fp => 
                                    GetTokenObjectByPropertyValue(fp, "$type", _newPropertyType, true).Any(p => p["DictionaryKey"] is JValue value && value.Value != null && value.Value.Equals("NavigationMode"))))
                                {
                                    // The URL property is taken out of the block's list because it is
                                    // re-parented inside the new dictionary property below.
                                    flowProperties.Remove(oldUrlProperty);
                                    var dictionaryCollection = GetWebNavigationModeFlowProperty(navigateBlock, oldUrlProperty, ref maxId);
                                    // Placed at index 1; an array left empty after the removal
                                    // makes JArray.Insert throw.
                                    flowProperties.Insert(1, dictionaryCollection);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static JObject GetWebNavigationModeFlowProperty(JToken blockProperty, JToken urlProperty, ref long maxId)
        {
            // Four ids are used in this order: dictionary content, navigation-mode dictionary,
            // editor value, default value. With maxId 100 they are 101, 102, 103 and 104, and
            // maxId ends at 104.
            maxId++;
            var parentDictionaryId = maxId;
            // The URL property now names the new container as its parent, which matches its
            // position in that container's FlowProperties below.
            urlProperty["ParentFlowProperty"] = new JObject
            {
                new JProperty("$ref", parentDictionaryId.ToString())
            };
            maxId++;
            var navigationModeId = maxId;
            maxId++;

            // The editor and default values each need their own "$id", so two separate objects are
            // built even though they hold the same text.
            var textEditorValue = new JObject()
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                new JProperty("Value", "Go to url"),
            };

            maxId++;
            var secondTextEditorValue = new JObject()
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                new JProperty("Value", "Go to url"),
            };



            // This dictionary's own id is navigationModeId, and its parent is the container built
            // next. Its "DictionaryKey" and "Key" are the reverse of the container's.
            var dictionaryValue = new JObject()
            {
                new JProperty("$id", navigationModeId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
                new JProperty("DictionaryKey", "WebNavigationMode"),
                new JProperty("IsVertical", true),
                new JProperty("Key", "NavigationMode"),
                new JProperty("IsMain", true),
                new JProperty("ParentBuildingBlock", new JObject
                {
                    new JProperty("$ref", blockProperty["$id"])
                }),
                new JProperty("ParentFlowProperty", new JObject
                {
                    new JProperty("$ref", parentDictionaryId.ToString())
                }),
                new JProperty("EditorValue", textEditorValue),
                new JProperty("DefaultValue", secondTextEditorValue),
                new JProperty("Id", System.Guid.NewGuid()),

            };

            var dictionaryContent = new JObject
            {
                new JProperty("$id", parentDictionaryId.ToString()),
                new JProperty("$type", _newPropertyType),
                new JProperty("DictionaryKey", "NavigationMode"),
                new JProperty("FlowProperties", new JArray()
                {
                    urlProperty,
                    dictionaryValue
                }),
                new JProperty("Key", "WebNavigationTypeBlock"),
                new JProperty("IsMain", true),
                new JProperty("ParentBuildingBlock", new JObject
                {
                    new JProperty("$ref", blockProperty["$id"])
                }),
                new JProperty("CanHaveValue", false),
                new JProperty("Id", System.Guid.NewGuid()),
            };

            return dictionaryContent;
        }
        private static readonly string _newPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models";

        public System.Version Version { get; }
    }
}
