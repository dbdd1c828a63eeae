namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Upgrades flowcharts to 2.24. Desktop UI element blocks get a "NoChanges" boolean-plus-number
    /// property and lose "SearchTextPatternBlock". Drag blocks instead get a "NotFound" execution
    /// output, a "Timeout" number and the same "NoChanges" property.
    /// </summary>
    internal class FlowchartUpgradeWorkerV224 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        /// <summary>
        /// These are matched against "$type" as whole strings, assembly suffix included, so a type
        /// written with a different assembly part is not upgraded.
        /// </summary>
        private readonly string[] desktopUiBlocks =
            {
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ClickUIElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.CollapseUIElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.DragUIElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ExpandUIElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.FindDesktopElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUIElementNumberBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUIElementTextBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUISelectionBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.InvokeUIElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.SelectUIElementBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.SetUIElementValueBuildingBlockModel, PrineRo.Models",
                "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ToggleUIElementBuildingBlockModel, PrineRo.Models"
            };

        /// <summary>
        /// The drag type also appears in desktopUiBlocks, so Upgrade has to branch on it before the
        /// generic handling.
        /// </summary>
        private readonly string dragBlockType =
            "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.DragUIElementBuildingBlockModel, PrineRo.Models";

        public FlowchartUpgradeWorkerV224()
        {
            this.Version = new Version("2.24");
        }

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            // maxId is the counter for every "$id" created in this pass. Each helper raises it
            // before using it, so new ids never collide with ids already in the document.
            long maxId = 0;
            var foundDesktopUiBlocks = this.desktopUiBlocks.SelectMany(c => GetTokenObjectByPropertyValue(rootToken, "$type", c, true)).ToList();
            // The full document is scanned for its highest id only when there is something to add.
            // With no matching blocks the token is left untouched.
            if (foundDesktopUiBlocks.Any())
            {
                maxId = GetMaxId(rootToken);
            }

            foreach (var desktopUiBlock in foundDesktopUiBlocks)
            {
                // Drag blocks take their own path and skip AddAwaitNoChangesBlock, so a drag block
                // keeps any "SearchTextPatternBlock" entry it has.
                if (this.dragBlockType.Equals(desktopUiBlock["$type"].ToString()))
                {
                    this.UpdateDragBlock(desktopUiBlock, ref maxId);
                    continue;
                }

                this.AddAwaitNoChangesBlock(desktopUiBlock, ref maxId);
            }
        }

        /// <summary>
        /// Adds three entries and takes ids in call order. Starting from maxId 100, the "NotFound"
        /// signal takes 101 before its connector is built, and the later entries number on from
        /// there.
        /// </summary>
        private void UpdateDragBlock(JToken block, ref long maxId)
        {
            var blockId = block["$id"].ToString();
            var flowProperties = block["FlowProperties"] as JArray;
            // A block with no FlowProperties array is left as it is, and no ids are taken for it.
            if (flowProperties == null)
            {
                return;
            }

            // Inserting at index 2 places the new execution output at a fixed position among the
            // existing properties. JArray.Insert throws if the array holds fewer than two items.
            flowProperties.Insert(2, GetSignalExecutionFlowProperty(ref maxId, blockId, "NotFound"));
            // This overload sets no ParentFlowProperty, because "Timeout" belongs directly to the
            // block. Its editor value is 10.
            flowProperties.Add(GetNumberFlowProperty(ref maxId, blockId, "Timeout"));
            flowProperties.Add(GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "NoChanges", "NoChangesTimeout", "WaitNoChanges"));
        }

        private void AddAwaitNoChangesBlock(JToken block, ref long maxId)
        {
            var blockId = block["$id"].ToString();
            var flowProperties = block["FlowProperties"] as JArray;
            if (flowProperties == null)
            {
                return;
            }

            // The new property goes at the end of the array. The removal below runs afterwards and
            // does not touch it, because its key is "NoChanges".
            flowProperties.Add(GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "NoChanges", "NoChangesTimeout", "WaitNoChanges"));

            // The matches are copied with ToList first, so removing them does not change the
            // sequence being enumerated. Every duplicate key is removed, not just the first.
            var flowProperty = flowProperties.Where(c => c["Key"].ToString() == "SearchTextPatternBlock").ToList();
            if (flowProperty.Any())
            {
                flowProperty.ForEach(c => flowProperties.Remove(c));
            }
        }

        /// <summary>
        /// Builds an execution-type signal output that belongs to the block through a "$ref" to its
        /// "$id". The property's own id is fixed before the connector is built, so the connector
        /// gets the next ids.
        /// </summary>
        private JToken GetSignalExecutionFlowProperty(ref long maxId, string foundBlockId, string key)
        {
            maxId = maxId + 1;
            string id = maxId.ToString();
            // JObject initializer entries run in written order, so the ids grow in the order the
            // properties appear here.
            var signalExecutionFlowProperty = new JObject
                                                  {
                                                      new JProperty("$id", id),
                                                      new JProperty("$type","PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
                                                      new JProperty("Key", key),
                                                      new JProperty("PropertyType", "Execution"),
                                                      new JProperty(
                                                          "ParentBuildingBlock",
                                                          new JObject
                                                              {
                                                                  new JProperty("$ref", foundBlockId)
                                                              }),
                                                      new JProperty(
                                                          "OutputConnector",
                                                          GetOutputConnectorValue(ref maxId, id)),
                                                      new JProperty(
                                                          "CanHaveValue",
                                                          false),
                                                      new JProperty(
                                                          "Id",
                                                          Guid.NewGuid())
                                                  };
            return signalExecutionFlowProperty;
        }

        /// <summary>
        /// Builds the composite "NoChanges" property. The parent's id is reserved first so that
        /// both children can "$ref" it as ParentFlowProperty, even though the parent object is only
        /// finished after them.
        /// </summary>
        private JToken GetBooleanNumberBlockFlowProperty(ref long maxId, string foundBlockId, string booleanNumberBlockFlowPropertyKey, string numberPropertyKey, string booleanPropertyKey)
        {
            maxId = maxId + 1;
            string id = maxId.ToString();
            var booleanNumberBlockFlowProperty = new JObject
                                                  {
                                                      new JProperty("$id", id),
                                                      new JProperty("$type","PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty, PrineRo.Models"),
                                                      new JProperty("FlowProperties", new JArray
                                                                                                              {
                                                                                                                  GetBooleanFlowProperty(ref maxId, foundBlockId, id, booleanPropertyKey),
                                                                                                                  GetNumberFlowProperty(ref maxId, foundBlockId, id, numberPropertyKey)
                                                                                                              }),
                                                      new JProperty("NumberPropertyKey", numberPropertyKey),
                                                      new JProperty("BooleanPropertyKey", booleanPropertyKey),
                                                      new JProperty("Key", booleanNumberBlockFlowPropertyKey),
                                                      new JProperty(
                                                          "ParentBuildingBlock",
                                                          new JObject
                                                              {
                                                                  new JProperty("$ref", foundBlockId)
                                                              }),
                                                      new JProperty(
                                                          "CanHaveValue",
                                                          false),
                                                      new JProperty(
                                                          "Id",
                                                          Guid.NewGuid())
                                                  };
            return booleanNumberBlockFlowProperty;
        }

        /// <summary>
        /// This is the child overload used inside a composite property. It sets ParentFlowProperty,
        /// and its editor value is 3 rather than 10.
        /// </summary>
        private JToken GetNumberFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId, string key)
        {
            maxId = maxId + 1;
            string id = maxId.ToString();
            var flowProperty = new JObject
                                   {
                                       new JProperty("$id", id),
                                       new JProperty("$type","PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models"),
                                       new JProperty("Key", key),
                                       new JProperty(
                                           "ParentBuildingBlock",
                                           new JObject
                                               {
                                                   new JProperty("$ref", parentBlockId)
                                               }),
                                       new JProperty(
                                           "ParentFlowProperty",
                                           new JObject
                                               {
                                                   new JProperty("$ref", parentFlowPropertyId)
                                               }),
                                       new JProperty(
                                           "InputConnector",
                                           GetInputConnectorValue(ref maxId, id)),
                                       new JProperty(
                                           "OutputConnector",
                                           GetOutputConnectorValue(ref maxId, id)),
                                       new JProperty(
                                           "EditorValue",
                                           GetNumberEditorValue(ref maxId, 3)),
                                       new JProperty(
                                           "DefaultValue",
                                           new JObject
                                               {
                                                   new JProperty(
                                                       "$ref",
                                                       maxId.ToString())
                                               }),
                                       new JProperty(
                                           "Id",
                                           Guid.NewGuid())
                                   };
            return flowProperty;
        }

        /// <summary>
        /// This is the top-level overload. It has no ParentFlowProperty, and its editor value is
        /// 10.
        /// </summary>
        private JToken GetNumberFlowProperty(ref long maxId, string parentBlockId, string key)
        {
            maxId = maxId + 1;
            string id = maxId.ToString();
            var flowProperty = new JObject
                                   {
                                       new JProperty("$id", id),
                                       new JProperty("$type","PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models"),
                                       new JProperty("Key", key),
                                       new JProperty(
                                           "ParentBuildingBlock",
                                           new JObject
                                               {
                                                   new JProperty("$ref", parentBlockId)
                                               }),
                                       new JProperty(
                                           "InputConnector",
                                           GetInputConnectorValue(ref maxId, id)),
                                       new JProperty(
                                           "OutputConnector",
                                           GetOutputConnectorValue(ref maxId, id)),
                                       new JProperty(
                                           "EditorValue",
                                           GetNumberEditorValue(ref maxId, 10)),
                                       new JProperty(
                                           "DefaultValue",
                                           new JObject
                                               {
                                                   new JProperty(
                                                       "$ref",
                                                       maxId.ToString())
                                               }),
                                       new JProperty(
                                           "Id",
                                           Guid.NewGuid())
                                   };
            return flowProperty;
        }

        /// <summary>
        /// There is no DefaultValue here, unlike the number properties. The editor starts at false,
        /// so "wait until no changes" is off after the upgrade.
        /// </summary>
        private JToken GetBooleanFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId, string key)
        {
            maxId = maxId + 1;
            string id = maxId.ToString();
            var flowProperty = new JObject
                                   {
                                       new JProperty("$id", id),
                                       new JProperty("$type","PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"),
                                       new JProperty("Key", key),
                                       new JProperty(
                                           "ParentBuildingBlock",
                                           new JObject
                                               {
                                                   new JProperty("$ref", parentBlockId)
                                               }),
                                       new JProperty(
                                           "ParentFlowProperty",
                                           new JObject
                                               {
                                                   new JProperty("$ref", parentFlowPropertyId)
                                               }),
                                       new JProperty(
                                           "InputConnector",
                                           GetInputConnectorValue(ref maxId, id)),
                                       new JProperty(
                                           "OutputConnector",
                                           GetOutputConnectorValue(ref maxId, id)),
                                       new JProperty(
                                           "EditorValue",
                                           GetBooleanEditorValue(ref maxId, false)),
                                       new JProperty(
                                           "Id",
                                           Guid.NewGuid())
                                   };
            return flowProperty;
        }

        private JObject GetBooleanEditorValue(ref long maxId, bool value)
        {
            return this.GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models");
        }

        private JObject GetNumberEditorValue(ref long maxId, double value)
        {
            return this.GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LNumber, PrineRo.Models");
        }
    }
}
