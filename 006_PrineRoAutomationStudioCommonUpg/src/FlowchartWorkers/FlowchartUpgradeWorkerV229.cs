using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    internal class FlowchartUpgradeWorkerV229 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly string[] uiBlocks =
        {
            "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.DragUIElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ClickUIElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadDatabaseBuildingBlockM, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.DragWebElementBuildingBlockModel, PrineRo.Models",
            "PrineRo.Models.Models.BuildingBlocks.Web.StartWebBrowserBuildingBlockModel, PrineRo.Models"
        };

        public FlowchartUpgradeWorkerV229()
        {
            Version = new Version("2.29");
        }

        public void Upgrade(JToken rootToken)
        {
            // Ids are only scanned when at least one block matches, so documents with none of
            // these blocks are left untouched and no scan is paid for.
            long maxId = 0;
            // Matching is by exact $type string, assembly name included, so a type written with
            // any other assembly qualifier is not upgraded.
            var foundBlocks = uiBlocks.SelectMany(c => GetTokenObjectByPropertyValue(rootToken, "$type", c, true)).ToList();
            if (foundBlocks.Any())
            {
                maxId = GetMaxId(rootToken);
            }

            // maxId is shared by ref across all blocks, so every new $id in the document is unique
            // and greater than any existing one.
            foreach (var foundBlock in foundBlocks)
            {
                Update(foundBlock, ref maxId);
            }
        }

        private void Update(JToken block, ref long maxId)
        {
            // Each block type matches at most one branch because the entries in uiBlocks are
            // distinct strings.
            string blockType = block["$type"].ToString();
            if (blockType.Equals(uiBlocks[0]) || blockType.Equals(uiBlocks[1]))
            {
                UpdateClickAndDragUIBlocks(block, ref maxId);
            }

            if (blockType.Equals(uiBlocks[2]))
            {
                UpdateReadDatabaseBlock(block, ref maxId);
            }

            if (blockType.Equals(uiBlocks[3]))
            {
                UpdateDragWebElementBlock(block, ref maxId);
            }

            if (blockType.Equals(uiBlocks[4]))
            {
                UpdateStartWebBrowserBlock(block, ref maxId);
            }
        }

        private void UpdateStartWebBrowserBlock(JToken block, ref long maxId)
        {
            string id = block["$id"].ToString();
            JArray flowProperties = block["FlowProperties"] as JArray;
            // Fixed indexes assume the saved property order of this block type; folder goes at 6
            // and the clean-history flag directly after it at 7. An array shorter than 6 makes
            // Insert throw.
            flowProperties?.Insert(6, GetFolderTextFlowProperty(ref maxId, id));
            flowProperties?.Insert(7, GetCleanHistoryBooleanProperty(ref maxId, id));
        }

        private void UpdateDragWebElementBlock(JToken block, ref long maxId)
        {
            string id = block["$id"].ToString();
            JArray flowProperties = block["FlowProperties"] as JArray;
            // The not-found signal becomes the fourth flow property of the web drag block.
            flowProperties?.Insert(3, GetSignalFlowProperty(id, ref maxId));
        }

        private void UpdateReadDatabaseBlock(JToken block, ref long maxId)
        {
            string blockId = block["$id"].ToString();
            JToken connectionPropertyId = block.SelectToken("FlowProperties[1].$id");
            JArray namePropertyArray = block.SelectToken("FlowProperties[1].FlowProperties") as JArray;
            string nameValue = block.SelectToken("FlowProperties[1].FlowProperties[0].EditorValue.Value")?.ToString() ?? string.Empty;
            JObject connectionProperty = GetTypeTextBlockFlowProperty(ref maxId, blockId, "Connection", true) as JObject;

            // The new connection property points back to the block's existing FlowProperties[1] by
            // $ref, so that entry stays as parent while its first child is swapped out.
            connectionProperty?.Add("ParentFlowProperty", new JObject{new JProperty("$ref", connectionPropertyId)});
            // The old first child's text value is carried into the new connection property; when
            // the old path is absent the value becomes an empty string.
            connectionProperty?.SelectToken("FlowProperties[0].EditorValue.Value").Replace(new JValue(nameValue));
            // Removing before inserting keeps the child count unchanged: the old entry at index 0
            // is replaced, not pushed down.
            namePropertyArray?.RemoveAt(0);
            namePropertyArray?.Insert(0, connectionProperty);
        }

        private void UpdateClickAndDragUIBlocks(JToken block, ref long maxId)
        {
            string mouseSpeedParentId = block["$id"].ToString();
            JArray uiBlockProperties = block["FlowProperties"] as JArray;
            // Drag blocks take the mouse speed setting at index 6, click blocks at index 2.
            int position = block["$type"].ToString().Equals(uiBlocks[0]) ? 6 : 2;
            uiBlockProperties?.Insert(position, GetDictionaryFlowProperty(ref maxId, mouseSpeedParentId));
        }

        /// <summary>
        /// Builds a MouseSpeed dictionary property defaulting to "Medium". Its DefaultValue is a
        /// $ref to the editor value's own $id instead of a second copy.
        /// </summary>
        private JToken GetDictionaryFlowProperty(ref long maxId, string foundBlockId)
        {
            // Increment before use: the first id handed out is one past the current maximum, and
            // nested builders take the next ones, e.g. max 40 gives the property 41 and its editor
            // value 42.
            maxId++;
            string mouseSpeedPropertyId = maxId.ToString();
            JObject editorValue = GetTextEditorValue(ref maxId, "Medium");
            JToken idOfDefaultValue = editorValue.GetValue("$id");

            JObject result = new JObject
            {
                {"$id", mouseSpeedPropertyId},
                {"$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"},
                {"DictionaryKey", "MouseSpeed"},
                {"Key", "MouseSpeed"},
                {"ParentBuildingBlock", new JObject {new JProperty("$ref", foundBlockId)}},
                {"EditorValue", editorValue},
                {"DefaultValue", new JObject {new JProperty("$ref", idOfDefaultValue)}},
                {"Id", Guid.NewGuid()}
            };
            return result;
        }

        /// <summary>
        /// Builds the folder property together with its single nested tokenized-text child, which
        /// refers back to the folder property's $id as its parent.
        /// </summary>
        private JToken GetFolderTextFlowProperty(ref long maxId, string foundBlockId)
        {
            maxId++;
            string parentFlowPropertyId = maxId.ToString();
            JObject result = new JObject
            {
                {"$id", parentFlowPropertyId},
                {"$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextBlockFlowProperty, PrineRo.Models"},
                {"IsAddFieldVisible", true},
                {"FlowProperties", new JArray
                    {
                        GetFolderTextFlowProperties(ref maxId, foundBlockId, parentFlowPropertyId)
                    }
                },
                {"Key", "FilePath"},
                {"ParentBuildingBlock", new JObject {new JProperty("$ref", foundBlockId)}},
                {"Id", Guid.NewGuid()}
            };

            return result;
        }

        /// <summary>
        /// Builds the clean-history check box, enabled by default, with its own input and output
        /// connectors.
        /// </summary>
        private JToken GetCleanHistoryBooleanProperty(ref long maxId, string foundBlockId)
        {
            maxId++;
            string booleanFlowPropertyId = maxId.ToString();
            JObject result = new JObject
            {
                {"$id", booleanFlowPropertyId},
                {"$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"},
                {"Key", "CheckBox"},
                {"ParentBuildingBlock", new JObject {new JProperty("$ref", foundBlockId)}},
                {"InputConnector", GetInputConnector(ref maxId, booleanFlowPropertyId)},
                {"OutputConnector", GetOutputConnector(ref maxId, booleanFlowPropertyId)},
                {"EditorValue", GetBooleanEditorValue(ref maxId, true)},
                {"Id", Guid.NewGuid()}
            };

            return result;
        }

        private JToken GetFolderTextFlowProperties(ref long maxId, string foundBlockId, string parentFlowProperty)
        {
            maxId++;
            string folderTextPropertyId = maxId.ToString();
            JObject result = new JObject
            {
                {"$id", folderTextPropertyId},
                {"$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextFlowProperty, PrineRo.Models"},
                {"Key", "TokenizedText"},
                {"ParentBuildingBlock", new JObject {new JProperty("$ref", foundBlockId)}},
                {"ParentFlowProperty", new JObject {new JProperty("$ref", parentFlowProperty)}},
                {"InputConnector", GetInputConnector(ref maxId, folderTextPropertyId)},
                {"OutputConnector", GetOutputConnector(ref maxId, folderTextPropertyId)},
                {"EditorValue", GetTextEditorValue(ref maxId, string.Empty)},
                {"Id", Guid.NewGuid()}
            };

            return result;
        }

        /// <summary>
        /// Connectors take the next free id and refer to their owning property through
        /// ParentFlowPropertyM.
        /// </summary>
        private JToken GetInputConnector(ref long maxId, string parentFlowPropertyId)
        {
            maxId++;
            JObject result = new JObject
            {
                {"$id", maxId.ToString()},
                {"ParentFlowPropertyM", new JObject {new JProperty("$ref", parentFlowPropertyId)}},
                {"Direction", "Input"},
                {"Id", Guid.NewGuid()}
            };

            return result;
        }

        private JToken GetOutputConnector(ref long maxId, string parentFlowPropertyId)
        {
            maxId++;
            JObject result = new JObject
            {
                {"$id", maxId.ToString()},
                {"ParentFlowPropertyM", new JObject {new JProperty("$ref", parentFlowPropertyId)}},
                {"Id", Guid.NewGuid()}
            };

            return result;
        }

        private JObject GetTextEditorValue(ref long maxId, string value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models");
        }

        /// <summary>
        /// Builds the execution signal raised when the element is not found; it has only an output
        /// connector and holds no value.
        /// </summary>
        private JToken GetSignalFlowProperty(string foundBlockId, ref long maxId)
        {
            maxId++;
            string signalFlowPropertyId = maxId.ToString();
            JObject result = new JObject
            {
                {"$id", signalFlowPropertyId},
                {"$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"},
                {"Key", "NotFound"},
                {"PropertyType", "Execution"},
                {"ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }},
                {"OutputConnector", GetOutputConnector(ref maxId, signalFlowPropertyId) },
                {"CanHaveValue", false },
                {"Id", Guid.NewGuid()}
            };

            return result;
        }

        public Version Version { get; }
    }
}
