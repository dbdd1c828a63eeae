using PrineRo.Common.Extensions;
using PrineRo.Models.Models.FlowProperties.Keys;
using Newtonsoft.Json.Linq;

using System;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
	class FlowchartUpgradeWorkerV221 : FlowchartUpgradeWorkerBase, IUpgradeWorker
	{
		public System.Version Version { get; }

		public FlowchartUpgradeWorkerV221()
		{
			Version = new Version("2.21");
		}

		public void Upgrade(JToken rootToken) => AddLanguageAndConcurrencyProperty(rootToken);

		private void AddLanguageAndConcurrencyProperty(JToken rootToken)
		{
			// Each building block is handled on its own, so a property lookup only searches inside
			// that block.
			foreach (var buildingBlock in GetBuildingBlocks(rootToken, true))
				AddLanguageAndConcurrencyPropertyInBlock(buildingBlock);
		}

		private void AddLanguageAndConcurrencyPropertyInBlock(JToken rootToken)
		{
			// A block with no "$type" value, or an empty one, is skipped.
			var type = GetPropertyValue(rootToken, "$type").FirstOrDefault()?.ToString();
			if (string.IsNullOrWhiteSpace(type)) return;

			// Matching is a case-insensitive substring test on the "$type" value, so type names in
			// any namespace match.
			if (type.IndexOfAnyIgnoreCase(new[] { "FindTextBuildingBlockM", "SelectTextBuildingBlockM", "ClickTextBuildingBlockM", "HoverTextBuildingBlockM" }) >= 0)
			{
				InsertLanguagePropertyAfter(GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty, PrineRo.Models", TypeTextBlockFlowPropertyKeys.Text));
				InsertConcurrencyPropertyAfter(GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models", BooleanFlowPropertyKeys.IsDirtyEdgeMode));
			}
			else if (type.IndexOfAnyIgnoreCase(new[] { "GetTextBuildingBlockM" }) >= 0)
			{
				InsertLanguagePropertyAfter(GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty, PrineRo.Models", AreaBlockFlowPropertyKeys.AreaBlock));
				InsertConcurrencyPropertyAfter(GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models", BooleanFlowPropertyKeys.IsDirtyEdgeMode));
				// Only GetText blocks get their text result marked as the main output; GetNumber
				// blocks do not.
				MakeResultMainProperty(rootToken);
			}
			else if (type.IndexOfAnyIgnoreCase(new[] { "GetNumberBuildingBlockM" }) >= 0)
			{
				InsertLanguagePropertyAfter(GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty, PrineRo.Models", AreaBlockFlowPropertyKeys.AreaBlock));
				InsertConcurrencyPropertyAfter(GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models", BooleanFlowPropertyKeys.IsDirtyEdgeMode));
			}
		}

		static JToken GetProperty(JToken rootToken, string type, IFlowPropertyKeys key) => GetProperty(rootToken, type, key.Key);

		/// <summary>
		/// Searches the whole subtree of the block and returns the first property of that type with
		/// a matching Key, or null when there is none.
		/// </summary>
		static JToken GetProperty(JToken rootToken, string type, string key) =>
			GetTokenObjectByPropertyValue(rootToken, "$type", type)
			.FirstOrDefault(c => c["Key"]?.Value<string>() == key);

		static void InsertLanguagePropertyAfter(JToken property)
		{
			// When the anchor property is missing, nothing is inserted, so a block can end up with
			// only one of the two new properties.
			if (property == null) return;
			var textValue = new JObject
			{
				new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
				new JProperty("Value", "English")
			};

			var parameter = new JObject
			{
				new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
				new JProperty("DictionaryKey", "OcrLanguage"),
				new JProperty("Key","OcrLanguage"),
				new JProperty("Id",Guid.NewGuid()),
				new JProperty("ParentBuildingBlock", property["ParentBuildingBlock"]),
				new JProperty("EditorValue", textValue),
				new JProperty("DefaultValue", textValue),
				new JProperty("IsVertical", true)
			};
			// Placed directly after the anchor in the same array, so the new setting sits next to
			// it in property order.
			property.AddAfterSelf(parameter);
		}

		static void InsertConcurrencyPropertyAfter(JToken property)
		{
			// Same rule as for the language property: without the IsDirtyEdgeMode flag, no
			// concurrency setting is added.
			if (property == null) return;
			var textValue = new JObject
			{
				new JProperty("$type", "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"),
				new JProperty("Value", "Regular")
			};

			var parameter = new JObject
			{
				new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
				new JProperty("DictionaryKey", "OcrConcurrency"),
				new JProperty("Key","OcrConcurrency"),
				new JProperty("Id",Guid.NewGuid()),
				new JProperty("ParentBuildingBlock", property["ParentBuildingBlock"]),
				new JProperty("EditorValue", textValue),
				new JProperty("DefaultValue", textValue),
			};
			property.AddAfterSelf(parameter);
		}
		static void MakeResultMainProperty(JToken rootToken)
		{
			var property = GetProperty(rootToken, "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TextResultFlowProperty, PrineRo.Models", TextFlowPropertyKeys.TextResult);
			if (property == null) return;
			// Sets IsMain, or overwrites it if it is already present.
			property["IsMain"] = true;
		}
	}
}
