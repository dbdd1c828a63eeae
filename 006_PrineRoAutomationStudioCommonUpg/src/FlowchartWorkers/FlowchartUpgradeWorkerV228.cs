using PrineRo.Models.Models.FlowProperties.Keys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
  internal class FlowchartUpgradeWorkerV228 : FlowchartUpgradeWorkerBase, IUpgradeWorker
  {
    private readonly string ocrConcurrencyFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models";
    private readonly string isDirtyEdgeFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models";
    private readonly string ocrLanguageFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models";
    private readonly string isCaseSensitivityFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models";
    private readonly string textFlowPropertyType = "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models";

    private readonly string ocrConcurrencyFlowPropertyKey = "OcrConcurrency";
    private readonly string ocrConcurrencyDictionaryKey = "OcrConcurrency";
    private readonly string IsDirtyEdgeFlowPropertyKey = "IsDirtyEdgeMode";
    private readonly string ocrLanguageFlowPropertyKey = "OcrLanguage";
    private readonly string ocrLanguageDictionaryKey = "OcrLanguage";

    private static readonly string ocrRunModeFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models";

    private readonly string ocrRunModeFlowPropertyKey = "OcrRunMode";
    private readonly string ocrRunModeDictionaryKey = "OcrRunMode";
    private readonly string ocrRunModeDefault = "Full";
    private readonly string ocrLanguageDefault = "English";
    private readonly string ocrLanguageRemovable = "EnglishXP";

    private static readonly string ocrEngineFlowPropertyType = "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models";
    private static readonly string ocrEngineContentBlockFlowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models";

    private static readonly string ocrEngineFlowPropertyKey = "OcrEngine";
    private static readonly string ocrEngineContentBlockFlowPropertyKey = "OcrEngineBlock";
    private static readonly string ocrEngineDictionaryKey = "OcrEngine";

    public FlowchartUpgradeWorkerV228() { Version = new Version("2.28"); }

    public Version Version { get; }

    public void Upgrade(JToken rootToken)
    {
      // One counter is shared by all block types, so ids stay unique across the whole document.
      var maxId = GetMaxId(rootToken);

      var types = new List<string>
      {
        "PrineRo.Models.Models.BuildingBlocks.Find.FindTextBuildingBlockM, PrineRo.Models",
        "PrineRo.Models.Models.BuildingBlocks.Find.GetTextBuildingBlockM, PrineRo.Models",
        "PrineRo.Models.Models.BuildingBlocks.Find.GetNumberBuildingBlockM, PrineRo.Models",
        "PrineRo.Models.Models.BuildingBlocks.Find.SelectTextBuildingBlockM, PrineRo.Models",
        "PrineRo.Models.Models.BuildingBlocks.Mouse.HoverTextBuildingBlockM, PrineRo.Models",
        "PrineRo.Models.Models.BuildingBlocks.Mouse.ClickTextBuildingBlockM, PrineRo.Models",
      };

      foreach (var buildingBlockClassName in types)
      {
        UpdateBuildingBlock(rootToken, buildingBlockClassName, ref maxId);
      }
    }

    private void UpdateBuildingBlock(JToken rootToken, string buildingBlockClassName, ref long maxId)
    {
      var list = GetTokenObjectByPropertyValue(rootToken, "$type", buildingBlockClassName)?.ToList();
      if (list != null && list.Any())
      {
        foreach (var token in list)
        {
          var flowProperties = token["FlowProperties"] as JArray ?? new JArray();

          // The order matters: the edge-mode property must already be renamed to "OcrRunMode"
          // before the engine block looks it up by that key.
          RemoveOcrConcurrency(flowProperties);
          UpdateIsDirtyEdgeModeToOcrRunMode(flowProperties);
          UpdateEnglishLanguage(flowProperties);
          AddInBlockOcrEnginePropertyWithAbsorbedOcrRunModeProperty(token, ref maxId);
        }
      }
    }

    private void RemoveOcrConcurrency(JArray flowProperties)
    {
      // Removes the concurrency property only if both its key and its dictionary key match, so a
      // different property that happens to share the type is kept.
      if (FindFlowProperty(flowProperties, ocrConcurrencyFlowPropertyType, ocrConcurrencyFlowPropertyKey) is JObject flowPropertyObj)
      {
        if (flowPropertyObj["Key"]?.ToString() == ocrConcurrencyFlowPropertyKey)
        {
          if (flowPropertyObj["DictionaryKey"]?.ToString() == ocrConcurrencyDictionaryKey)
          {
            flowPropertyObj.Remove();
          }
        }
      }
    }

    /// <summary>
    /// Turns the boolean edge-mode property into a dictionary run-mode property in place, so its
    /// "$id" and any references to it stay valid, and resets its value to "Full" whatever the old
    /// boolean was.
    /// </summary>
    private void UpdateIsDirtyEdgeModeToOcrRunMode(JArray flowProperties)
    {
      if (FindFlowProperty(flowProperties, isDirtyEdgeFlowPropertyType, IsDirtyEdgeFlowPropertyKey) is JObject flowPropertyObj)
      {
        if (flowPropertyObj["Key"]?.ToString() == IsDirtyEdgeFlowPropertyKey)
        {
          flowPropertyObj["Key"] = ocrRunModeFlowPropertyKey;
          flowPropertyObj.Add(new JProperty("DictionaryKey", ocrRunModeDictionaryKey));
          flowPropertyObj.Remove("Direction");

          // Sets the run-mode dictionary property type.
          flowPropertyObj["$type"] = ocrRunModeFlowPropertyType;

          var inputConnectorObj = flowPropertyObj["InputConnector"];

          if (inputConnectorObj != null)
          {
            // The new editor value takes over the removed connector's "$id", so the id count stays
            // the same and no new id is needed.
            var inputConnectorId = inputConnectorObj["$id"];
            var inputEditorValueObj = new JObject
            {
              new JProperty("$id", inputConnectorId),
              new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
              new JProperty("Value", ocrRunModeDefault)
            };

            flowPropertyObj.Remove("InputConnector");

            if (flowPropertyObj.ContainsKey("EditorValue"))
            {
              flowPropertyObj.Remove("EditorValue");
            }

            flowPropertyObj.Add("EditorValue", inputEditorValueObj);
          }

          var outputConnectorObj = flowPropertyObj["OutputConnector"];

          if (outputConnectorObj != null)
          {
            var outputConnectorId = outputConnectorObj["$id"];
            var outputDefaultValueObj = new JObject
            {
              new JProperty("$id", outputConnectorId),
              new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
              new JProperty("Value", ocrRunModeDefault)
            };

            flowPropertyObj.Remove("OutputConnector");

            if (flowPropertyObj.ContainsKey("DefaultValue"))
            {
              flowPropertyObj.Remove("DefaultValue");
            }

            flowPropertyObj.Add("DefaultValue", outputDefaultValueObj);
          }
        }
      }
    }

    private void AddInBlockOcrEnginePropertyWithAbsorbedOcrRunModeProperty(JToken rootToken, ref long maxId)
    {
      // Both lookups search the whole token, not just its flow properties, and take the first
      // match. A step with no case-sensitivity property, or with no run mode yet, is skipped.
      var isCaseSensitivity = GetProperty(rootToken, isCaseSensitivityFlowPropertyType, BooleanFlowPropertyKeys.IsCaseSensitivity.Key);

      if (isCaseSensitivity == null)
      {
        return;
      }

      var ocrRunMode = GetProperty(rootToken, ocrRunModeFlowPropertyType, DictionaryFlowPropertyKeys.OcrRunMode.Key) as JObject;

      if (ocrRunMode == null)
      {
        return;
      }

      // Two new ids: parentId is for the content block and ocrEngineId for the engine property;
      // then GetEditorValue moves maxId on again, and "DefaultValue" refers to that editor value.
      maxId += 1;
      var parentId = maxId.ToString();

      // The run-mode property is moved into the new block, so it is pointed at the block as its
      // parent flow property.
      ocrRunMode.Add(new JProperty("ParentFlowProperty",
          new JObject { new JProperty("$ref", parentId) }));

      maxId += 1;
      var ocrEngineId = maxId.ToString();

      var ocrEngine = new JObject
      {
        new JProperty("$id", ocrEngineId),
        new JProperty("$type", ocrEngineFlowPropertyType),
        new JProperty("DictionaryKey", ocrEngineDictionaryKey),
        new JProperty("IsVertical", true),
        new JProperty("Key", ocrEngineFlowPropertyKey),
        new JProperty("ParentBuildingBlock", isCaseSensitivity["ParentBuildingBlock"]),
        new JProperty("ParentFlowProperty", new JObject
        {
          new JProperty("$ref", parentId)
        }),
        new JProperty("EditorValue", GetEditorValue<string>(ref maxId, "OCR 1.0", textFlowPropertyType)),
        new JProperty("DefaultValue", new JObject
        {
          new JProperty("$ref", maxId.ToString())
        }),
        new JProperty("Id", Guid.NewGuid())
      };

      // Engine first, then run mode, so the engine choice is grouped with run mode inside one
      // block.
      var contentBlock = new JObject
      {
        new JProperty("$id", parentId),
        new JProperty("$type", ocrEngineContentBlockFlowPropertyType),
        new JProperty("DictionaryKey", ocrEngineDictionaryKey),
        new JProperty("FlowProperties", new JArray
        {
          ocrEngine, ocrRunMode
        }),
        new JProperty("Key", ocrEngineContentBlockFlowPropertyKey),
        new JProperty("ParentBuildingBlock", isCaseSensitivity["ParentBuildingBlock"]),
        new JProperty("CanHaveValue", false),
        new JProperty("Id", Guid.NewGuid())
      };

      // The run-mode property is detached from its old place after it has been put into the new
      // array, and the block is placed right after case sensitivity.
      ocrRunMode.Remove();
      isCaseSensitivity.AddAfterSelf(contentBlock);
    }

    private static JToken GetProperty(JToken rootToken, string type, string key)
    {
      return GetTokenObjectByPropertyValue(rootToken, "$type", type).FirstOrDefault(c => c["Key"]?.Value<string>() == key);
    }

    /// <summary>
    /// Replaces the "EnglishXP" value with "English" in the editor value and the default value,
    /// keeping each value's "$id" so references to it still resolve.
    /// </summary>
    private void UpdateEnglishLanguage(JArray flowProperties)
    {
      if (FindFlowProperty(flowProperties, ocrLanguageFlowPropertyType, ocrLanguageFlowPropertyKey) is JObject flowPropertyObj)
      {
        if (flowPropertyObj["Key"]?.ToString() == ocrLanguageFlowPropertyKey)
        {
          if (flowPropertyObj["DictionaryKey"]?.ToString() == ocrLanguageDictionaryKey)
          {
            if (flowPropertyObj["EditorValue"] is JObject editorValueObj)
            {
              if (editorValueObj.GetValue("Value")?.ToString() == ocrLanguageRemovable)
              {
                var id = editorValueObj["$id"];
                var editorValue = new JObject
                {
                  new JProperty("$id", id),
                  new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                  new JProperty("Value", ocrLanguageDefault)
                };

                flowPropertyObj.Remove("EditorValue");
                flowPropertyObj.Add("EditorValue", editorValue);
              }
            }

            if (flowPropertyObj["DefaultValue"] is JObject defaultValueObj)
            {
              if (defaultValueObj.GetValue("Value")?.ToString() == ocrLanguageRemovable)
              {
                var id = defaultValueObj["$id"];
                // A default value with no "$id" of its own is left as it is.
                if (id != null)
                {
                  var defaultValue = new JObject
                  {
                    new JProperty("$id", id),
                    new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
                    new JProperty("Value", ocrLanguageDefault)
                  };

                  flowPropertyObj.Remove("DefaultValue");
                  flowPropertyObj.Add("DefaultValue", defaultValue);
                }
              }
            }
          }
        }
      }
    }
  }
}
