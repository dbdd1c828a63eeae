using System;
using System.Linq;
using PrineRo.Common.Extensions;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds a "MouseSpeed" dictionary property, default "Medium", to mouse-driven building blocks.
    /// </summary>
    internal class FlowchartUpgradeWorkerV201 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV201()
        {
            Version = new Version(2, 01);
        }

        #region IUpgradeWorker Implementation

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            AddMouseSpeedProperty(rootToken);
        }

        #endregion

        #region Private Methods

        private void AddMouseSpeedProperty(JToken rootToken)
        {
            var buildingBlocks = GetBuildingBlocks(rootToken, true);

            foreach (var block in buildingBlocks)
            {
                AddMouseSpeedPropertyInBlock(block);
            }
        }

        private void AddMouseSpeedPropertyInBlock(JToken rootToken)
        {
            // Uses the first "$type" found under the block, which is taken to be the block's own
            // type.
            var blockType = GetPropertyValue(rootToken, "$type").FirstOrDefault()?.ToString();

            if (string.IsNullOrWhiteSpace(blockType))
            {
                return;
            }
            // Matching is by substring ignoring case, so any type name containing one of these
            // names also matches. The checks are separate ifs, so a type matching several groups
            // gets one insertion per match.
            if(blockType.IndexOfAnyIgnoreCase(new[] { "ClickBuildingBlockM", "ClickImageBuildingBlockM", "ClickTextBuildingBlockM", "DragBuildingBlockM" }) >= 0)
            {
                InsertMouseSpeedPropertyAfter(GetPropertyToInsertMouseSpeedAfter(rootToken, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models", "MouseButton"));
            }
            if (blockType.IndexOfAnyIgnoreCase(new[] { "HoverImageBuildingBlockM", "HoverTextBuildingBlockM", "SelectTextBuildingBlockM" }) >= 0)
            {
                InsertMouseSpeedPropertyAfter(GetPropertyToInsertMouseSpeedAfter(rootToken, "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty, PrineRo.Models", "AreaBlock"));
            }
            if (blockType.IndexOfIgnoreCase("HoverPositionBuildingBlockM") >= 0)
            {
                InsertMouseSpeedPropertyAfter(GetPropertyToInsertMouseSpeedAfter(rootToken, "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.PositionBlockFlowProperty, PrineRo.Models", "PositionBlock"));
            }
            if(blockType.IndexOfIgnoreCase("ScrollMouseWheelBuildingBlockM") >= 0)
            {
                InsertMouseSpeedPropertyAfter(GetPropertyToInsertMouseSpeedAfter(rootToken, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models", "Delay"));
            }
        }

        /// <summary>
        /// Returns the first property of the given type whose Key matches, or null, in which case
        /// nothing is inserted.
        /// </summary>
        private static JToken GetPropertyToInsertMouseSpeedAfter(JToken rootToken, string type, string key)
        {
            return GetTokenObjectByPropertyValue(rootToken, "$type", type, true).FirstOrDefault(c => c["Key"]?.Value<string>() == key);
        }

        private static void InsertMouseSpeedPropertyAfter(JToken property)
        {
            if(property == null)
            {
                return;
            }

            // The same default object is given as both EditorValue and DefaultValue; Json.NET
            // copies a token that already has a parent, so each property gets its own copy.
            var defValue = new JObject();
            defValue.Add(new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"));
            defValue.Add(new JProperty("Value", "Medium"));
            
            var mouseSpeedProperty = new JObject();
            mouseSpeedProperty.Add(new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"));
            mouseSpeedProperty.Add(new JProperty("DictionaryKey", "MouseSpeed"));
            mouseSpeedProperty.Add(new JProperty("Key", "MouseSpeed"));
            mouseSpeedProperty.Add(new JProperty("Id", Guid.NewGuid()));
            mouseSpeedProperty.Add(new JProperty("ParentBuildingBlock", property["ParentBuildingBlock"]));
            mouseSpeedProperty.Add(new JProperty("EditorValue", defValue));
            mouseSpeedProperty.Add(new JProperty("DefaultValue", defValue));

            // Placed straight after the anchor property so the new setting sits next to it in the
            // block's property list.
            property.AddAfterSelf(mouseSpeedProperty);
        }

        #endregion
    }
}
