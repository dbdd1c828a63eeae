using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Model upgrade worker for 2.20 - converting all Tabular Data building blocks, moving the First Row as Header setting onto the tabular range.
    /// This is converted into a file flow property and a tabular columns division. Built upon 2.19 model.
    /// </summary>
    internal class FlowchartUpgradeWorkerV220 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        private readonly string blockType = "PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadTabularDataBuildingBlockM, PrineRo.Models";

        public FlowchartUpgradeWorkerV220()
        {
            Version = new Version("2.20");
        }

        public void Upgrade(JToken rootToken)
        {
            var foundBlocks = GetTokenObjectByPropertyValue(rootToken, "$type", blockType, true);
            if (!foundBlocks.Any())
            {
                return;
            }

            // Takes the highest existing "$id" so every added object gets a fresh id by
            // pre-incrementing; each id must be a numeric string or long.Parse throws. Unlike V219
            // and V218 this parses ids inline rather than through GetMaxId.
            var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();
            foreach (var foundBlock in foundBlocks)
            {
                // maxId is passed by ref so ids stay unique across all blocks in the chart, not
                // just within one block.
                UpgradeBlock(foundBlock, ref maxId);
            }
        }

        /// <summary>
        /// Assumes the 2.19 layout: the second block flow property is the tabular block, whose
        /// children are data block, range, read-row method, first-row-as-header flag, then columns
        /// from index 4 on.
        /// </summary>
        private void UpgradeBlock(JToken foundBlock, ref long maxId)
        {
            var foundBlockId = foundBlock["$id"].ToString();

            if (!(foundBlock["FlowProperties"] is JArray blockFlowProperties))
            {
                return;
            }

            // Position-based access; a block with fewer than two flow properties throws here
            // rather than being skipped.
            var tabularBlock = blockFlowProperties[1];

            var tabularBlockFlowProperties = tabularBlock["FlowProperties"] as JArray;
            var tabularDataBlock = tabularBlockFlowProperties[0];
            var tabularRange = tabularBlockFlowProperties[1];
            var readRowMethod = tabularBlockFlowProperties[2];
            var isFirstRowAsHeaderFlowProperty = tabularBlockFlowProperties[3];
            // A missing, null or unparsable flag value counts as false.
            var isFirstRowAsHeader = bool.TryParse(isFirstRowAsHeaderFlowProperty["EditorValue"]["Value"]?.ToString(), out var resultValue) && resultValue;

            // to be used when wrapping the columns into a tabular columns block
            var columnFlowProperties = GetColumnFlowProperties(tabularBlockFlowProperties).ToList();

            // remove the isFirstRowAsHeader flow property from tabular properties - not needed anymore
            tabularBlockFlowProperties.Remove(isFirstRowAsHeaderFlowProperty);

            // change tabular block into file upload with dictionary, containing tabular columns block as child, and folder as the second, hidden value
            UpgradeTabularBlockDataBlock(tabularBlock, tabularBlockFlowProperties, ref maxId, foundBlockId);

            // change tabular data block into file data block
            UpgradeTabularDataBlock(tabularDataBlock);

            // move tabular range out of the tabular block, and use isFirstRowAsHeader as a new flow property
            UpgradeTabularRange(blockFlowProperties, tabularBlockFlowProperties, tabularRange, isFirstRowAsHeader, ref maxId);

            // change columns to be children of a new read row tabular columns block flow property, and place after tabular range flow property
            UpgradeColumnFlowProperties(blockFlowProperties, ref maxId, foundBlockId, tabularBlockFlowProperties, columnFlowProperties);

            // add tokenized char flow property with value '@@,@@'
            AddSeparatorProperty(blockFlowProperties, ref maxId, foundBlockId);

            // move not found flow property out of the ReadRow method into blockFlowProperties
            UpgradeNotFoundFlowProperties(blockFlowProperties, readRowMethod);

            // remove ReadRow method scope from tabular block, and place into blockFlowProperties
            UpgradeReadRowMethod(blockFlowProperties, tabularBlockFlowProperties, readRowMethod);
        }

        /// <summary>
        /// The not-found property is read at index 2 of the read-row method's children; its parent
        /// link is dropped because it now hangs directly off the building block.
        /// </summary>
        private void UpgradeNotFoundFlowProperties(JArray blockFlowProperties, JToken readRowMethod)
        {
            var readRowMethodFlowProperties = readRowMethod["FlowProperties"] as JArray;
            var notFoundTabularRowFlowProperty = readRowMethodFlowProperties[2];
            (notFoundTabularRowFlowProperty as JObject).Remove("ParentFlowProperty");
            readRowMethodFlowProperties.Remove(notFoundTabularRowFlowProperty);
            blockFlowProperties.Add(notFoundTabularRowFlowProperty);
        }

        /// <summary>
        /// Each column is detached from the tabular block and re-parented under one new columns
        /// block appended to the building block.
        /// </summary>
        private void UpgradeColumnFlowProperties(JArray blockFlowProperties, ref long maxId, string foundBlockId, JArray tabularBlockFlowProperties, List<JToken> columnFlowProperties)
        {
            var tabularDataColumnArray = new JArray();
            foreach (var columnFlowProperty in columnFlowProperties)
            {
                tabularBlockFlowProperties.Remove(columnFlowProperty);
                tabularDataColumnArray.Add(columnFlowProperty);
            }

            var tabularDataColumnsFlowProperty = GetColumnsBlockFlowProperty(ref maxId, foundBlockId, tabularDataColumnArray);
            blockFlowProperties.Add(tabularDataColumnsFlowProperty);
        }

        private void AddSeparatorProperty(JArray blockFlowProperties, ref long maxId, string foundBlockId)
        {
            var tokenizedCharFlowProperty = GetTokenizedCharFlowProperty(ref maxId, foundBlockId);
            blockFlowProperties.Add(tokenizedCharFlowProperty);
        }

        /// <summary>
        /// Turns the tabular block into a file source block. The dictionary goes first and the
        /// folder last, both pointing at the block's existing "$id" as parent, so the existing data
        /// block keeps its place between them.
        /// </summary>
        private void UpgradeTabularBlockDataBlock(JToken tabularBlock, JArray tabularBlockFlowProperties, ref long maxId, string foundBlockId)
        {
            tabularBlock["$type"] = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DataFileSourceBlockFlowProperty, PrineRo.Models";
            tabularBlock["key"] = "UploadSourceBlock";

            var dictionaryId = tabularBlock["$id"].ToString();
            var folderBlockFlowProperty = GetFolderBlockFlowProperty(ref maxId, foundBlockId, dictionaryId);
            var dictionaryFlowProperty = GetUploadSourceDictionaryFlowProperty(ref maxId, foundBlockId, dictionaryId);

            // Insert at 0 pushes the existing data block to index 1.
            tabularBlockFlowProperties.Insert(0, dictionaryFlowProperty);
            tabularBlockFlowProperties.Add(folderBlockFlowProperty);
        }

        private void UpgradeTabularDataBlock(JToken tabularData)
        {
            tabularData["$type"] = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DataFileFlowProperty, PrineRo.Models";
        }

        /// <summary>
        /// The range is re-parented to the building block and carries the old header flag as
        /// IsFirstRowHeader; the flag name changes from the flow property's key to this field.
        /// </summary>
        private void UpgradeTabularRange(JArray blockFlowProperties, JArray tabularBlockFlowProperties, JToken tabularRange, bool isFirstRowAsHeader, ref long maxId)
        {
            (tabularRange as JObject).Remove("ParentFlowProperty");
            (tabularRange as JObject).Add("IsFirstRowHeader", isFirstRowAsHeader);
            tabularBlockFlowProperties.Remove(tabularRange);

            blockFlowProperties.Add(tabularRange);
        }

        private void UpgradeReadRowMethod(JArray blockFlowProperties, JArray tabularBlockFlowProperties, JToken readRowMethod)
        {
            tabularBlockFlowProperties.Remove(readRowMethod);
            (readRowMethod as JObject)?.Remove("ParentFlowProperty");

            blockFlowProperties.Add(readRowMethod);
        }

        private IEnumerable<JToken> GetColumnFlowProperties(JArray childProperties)
        {
            // Index 4 is where columns start in the pre-upgrade layout, after data block, range,
            // read-row method and header flag.
            for (var i = 4; i < childProperties.Count; i++)
            {
                var columnFlowProperty = childProperties[i];
                yield return columnFlowProperty;
            }
        }

        /// <summary>
        /// New separator property with value "@@,@@" under key CSVSeparator; its editor value takes
        /// a further id from maxId, so one call consumes at least two ids.
        /// </summary>
        private JToken GetTokenizedCharFlowProperty(ref long maxId, string foundBlockId)
        {
            maxId++;
            var id = maxId.ToString();

            var separatorProperty = new JObject();

            separatorProperty.Add(new JProperty("$id", id));
            separatorProperty.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedCharFlowProperty, PrineRo.Models"));
            separatorProperty.Add(new JProperty("Key", "CSVSeparator"));
            separatorProperty.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));
            separatorProperty.Add(new JProperty("EditorValue", GetStringEditorValue(ref maxId, "@@,@@")));
            separatorProperty.Add(new JProperty("IsMain", true));
            separatorProperty.Add(new JProperty("Id", Guid.NewGuid()));
            return separatorProperty;
        }

        /// <summary>
        /// The property takes maxId first, then GetStringEditorValue takes more, so the
        /// dictionary's own id is always lower than its editor value's.
        /// </summary>
        private JToken GetUploadSourceDictionaryFlowProperty(ref long maxId, string foundBlockId, string parentFlowPropertyId)
        {
            maxId++;
            var id = maxId.ToString();

            var fileUploadDictionary = new JObject();

            fileUploadDictionary.Add(new JProperty("$id", id));
            fileUploadDictionary.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"));
            fileUploadDictionary.Add(new JProperty("Key", "UploadSource"));
            fileUploadDictionary.Add(new JProperty("DictionaryKey", "UploadSource"));
            fileUploadDictionary.Add(new JProperty("IsVertical", true));
            fileUploadDictionary.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));
            fileUploadDictionary.Add(new JProperty("ParentFlowProperty", new JObject { new JProperty("$ref", parentFlowPropertyId) }));
            fileUploadDictionary.Add(new JProperty("EditorValue", GetStringEditorValue(ref maxId, "DataFile")));
            fileUploadDictionary.Add(new JProperty("IsMain", true));
            fileUploadDictionary.Add(new JProperty("Id", Guid.NewGuid()));
            return fileUploadDictionary;
        }

        private JToken GetColumnsBlockFlowProperty(ref long maxId, string foundBlockId, JArray columns)
        {
            // The id is taken before the columns are re-parented because each column's
            // ParentFlowProperty must reference it.
            maxId++;
            var id = maxId.ToString();

            foreach (var column in columns)
            {
                column["ParentFlowProperty"] = new JObject {new JProperty("$ref", id)};
            }

            var columnsBlock = new JObject();
            columnsBlock.Add(new JProperty("$id", id));
            columnsBlock.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TabularColumnsBlockFlowProperty, PrineRo.Models"));
            columnsBlock.Add(new JProperty("Key", "TabularDataRangedBlock"));
            columnsBlock.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));
            columnsBlock.Add(new JProperty("FlowProperties", columns));
            columnsBlock.Add(new JProperty("IsMain", true));
            columnsBlock.Add(new JProperty("Id", Guid.NewGuid()));
            return columnsBlock;
        }

        private JToken GetFolderBlockFlowProperty(ref long maxId, string foundBlockId, string parentFlowPropertyId)
        {
            maxId++;
            var id = maxId.ToString();

            var folderBlock = new JObject();
            folderBlock.Add(new JProperty("$id", id));
            folderBlock.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextBlockFlowProperty, PrineRo.Models"));
            folderBlock.Add(new JProperty("Key", "FilePath"));
            folderBlock.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));
            folderBlock.Add(new JProperty("ParentFlowProperty", new JObject { new JProperty("$ref", parentFlowPropertyId) }));
            // IsAddFieldVisible is written as the string "true", unlike the boolean IsMain.
            folderBlock.Add(new JProperty("IsAddFieldVisible", "true"));
            // The child folder text property is parented to this block's id, which is why the id
            // is allocated before building the child.
            folderBlock.Add(new JProperty("FlowProperties", new JArray { GetFolderFlowProperty(ref maxId, foundBlockId, id) }));
            folderBlock.Add(new JProperty("IsMain", true));
            folderBlock.Add(new JProperty("Id", Guid.NewGuid()));
            return folderBlock;
        }

        private JToken GetFolderFlowProperty(ref long maxId, string foundBlockId, string parentFlowPropertyId)
        {
            // Connectors take their own ids after this one, so a folder text property consumes
            // three or more ids in sequence.
            maxId++;
            var id = maxId.ToString();

            var folderTextProperty = new JObject();
            folderTextProperty.Add(new JProperty("$id", id));
            folderTextProperty.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextFlowProperty, PrineRo.Models"));
            folderTextProperty.Add(new JProperty("Key", "TokenizedText"));
            folderTextProperty.Add(new JProperty("InputConnector", GetInputConnectorValue(ref maxId, id)));
            folderTextProperty.Add(new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, id)));
            folderTextProperty.Add(new JProperty("IsMain", true));
            folderTextProperty.Add(new JProperty("ParentBuildingBlock", new JObject { new JProperty("$ref", foundBlockId) }));
            folderTextProperty.Add(new JProperty("ParentFlowProperty", new JObject { new JProperty("$ref", parentFlowPropertyId) }));
            folderTextProperty.Add(new JProperty("Id", Guid.NewGuid()));
            return folderTextProperty;
        }

        private JObject GetStringEditorValue(ref long maxId, string value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models");
        }

        public Version Version { get; }
    }
}
