using PrineRo.Models.Models.FlowProperties.Keys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
  /// <summary>
  /// Adds the browser-emulation dictionary block to every web-browser start step that lacks one;
  /// steps that already have it are left untouched, so running it twice adds nothing.
  /// </summary>
  internal class FlowchartUpgradeWorkerV227 : FlowchartUpgradeWorkerBase, IUpgradeWorker
  {
    private readonly string _startWebBrowserBlock = "PrineRo.Models.Models.BuildingBlocks.Web.StartWebBrowserBuildingBlockModel, PrineRo.Models";
    private string flowPropertyType = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models";
    private string flowPropertyKey = "BrowserModeBlock";
    private string dictionaryKey = "BrowserMode";
    public FlowchartUpgradeWorkerV227()
    {
      Version = new Version("2.27");
    }
    public void Upgrade(JToken rootToken)
    {
      UpdateStartWebBrowserBlock(rootToken);
    }
    private void UpdateStartWebBrowserBlock(JToken rootToken)
    {
      var list = GetTokenObjectByPropertyValue(rootToken, "$type", _startWebBrowserBlock)?.ToList();
      // Takes the highest numeric "$id" in the whole document so new objects get ids above every
      // existing one; this throws if any "$id" is not a whole number or if there are none.
      var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();
      if (list != null && list.Any())
      {
        foreach (var token in list)
        {
          var parentId = token["$id"].ToString();
          // A step without a "FlowProperties" array gets a detached empty array, so anything
          // inserted there is not written back to the document.
          var flowProperties = token["FlowProperties"] as JArray ?? new JArray();
          var flowPropertyObj = this.FindFlowProperty(flowProperties, this.flowPropertyType, this.flowPropertyKey);
          if (flowPropertyObj == null)
          {
            flowPropertyObj = this.GetDictionaryContentBlockFlowProperty(ref maxId, parentId, flowPropertyKey, dictionaryKey, false);
            // Inserts at index 5, which needs at least five existing flow properties; a shorter
            // array makes Insert throw.
            flowProperties.Insert(5, flowPropertyObj);
          }
        }
      }
    }
    #region FlowProperties
    /// <summary>
    /// Uses maxId + 1 as the block's own id, and the children built after it keep counting up from
    /// there, so every id written stays unique as long as maxId starts at the document maximum.
    /// </summary>
    protected JToken GetDictionaryContentBlockFlowProperty(ref long maxId, string parentBlockId, string key, string dictionaryKey, bool canHaveValue = false)
    {
      maxId += 1;
      var id = maxId.ToString();
      var contentBlock = new JObject
      {
        new JProperty("$id", id),
        new JProperty("$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models"),
        new JProperty("DictionaryKey", dictionaryKey),
        new JProperty("FlowProperties", GetDictionaryContentFlowProperties(ref maxId, parentBlockId, id)),
        new JProperty("Key", key),
        new JProperty("CanHaveValue", canHaveValue),
        new JProperty("ParentBuildingBlock", new JObject {
          new JProperty("$ref",parentBlockId) }),
        new JProperty("Id", Guid.NewGuid())
      };
      return contentBlock;
    }
    private JArray GetDictionaryContentFlowProperties(ref long maxId, string parentBlockId, string parentFlowPropertyId)
    {
      // The emulation defaults are 320 wide, 640 high and a pixel rate of 2, plus an empty
      // user-agent text property.
      return new JArray {
        GetDictionaryFlowProperty(ref maxId, parentBlockId, parentFlowPropertyId),
        GetNumberFlowProperty(ref maxId, parentBlockId,parentFlowPropertyId,"EmulationWidth", (320)),
        GetNumberFlowProperty(ref maxId, parentBlockId,parentFlowPropertyId,"EmulationHeight", (640)),
        GetNumberFlowProperty(ref maxId, parentBlockId,parentFlowPropertyId,"EmulationPixelRate", (2)),
        GetTextFlowProperty(ref maxId, parentBlockId, parentFlowPropertyId, "UserAgent"),

      };
    }
    private JToken GetDictionaryFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId)
    {
      maxId += 1;
      var id = maxId.ToString();

      var browserModeProperty = new JObject
      {
        new JProperty("$id", id),
        new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.GroupedDictionaryFlowProperty, PrineRo.Models"),
        new JProperty("DictionaryKey", "BrowserMode"),
        new JProperty("IsVertical", true),
        new JProperty("Key", "BrowserMode"),
        new JProperty("ParentBuildingBlock", new JObject
        {
          new JProperty("$ref", parentBlockId)
        }),
        new JProperty("ParentFlowProperty", new JObject
        {
          new JProperty("$ref", parentFlowPropertyId)
        }),
        new JProperty("InputConnector",GetInputConnectorValue(ref maxId, id)),
        new JProperty("OutputConnector",GetOutputConnectorValue(ref maxId, id)),
        new JProperty("EditorValue", GetTextEditorValue (ref maxId, "Desktop")),
        new JProperty("DefaultValue", new JObject
        {
          new JProperty("$ref",maxId.ToString())
        }),
        new JProperty("Id", Guid.NewGuid())
      };

      return browserModeProperty;
    }
    private JObject GetTextEditorValue(ref long maxId, string value)
    {
      return GetEditorValue<string>(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models");
    }
    #endregion
    public Version Version { get; }
  }
}
