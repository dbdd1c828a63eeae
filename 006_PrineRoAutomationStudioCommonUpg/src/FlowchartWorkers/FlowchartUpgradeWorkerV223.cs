using System;
using System.Linq;


using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers;

/// <summary>
/// Upgrades flowchart JSON to format 2.23 in place. New objects take "$id" values above the highest
/// id already in the document, so existing "$ref" links stay valid.
/// </summary>
internal class FlowchartUpgradeWorkerV223: FlowchartUpgradeWorkerBase, IUpgradeWorker
{
	private readonly string[] getTextNumber =
	{
		"PrineRo.Models.Models.BuildingBlocks.Web.GetWebTextBuildingBlockModel, PrineRo.Models",
		"PrineRo.Models.Models.BuildingBlocks.Web.GetWebNumberBuildingBlockModel, PrineRo.Models",
	};
	private readonly string[] getSetDropDown =
	{
		"PrineRo.Models.Models.BuildingBlocks.Web.GetWebDropDownBuildingBlockModel, PrineRo.Models",
		"PrineRo.Models.Models.BuildingBlocks.Web.SetWebDropDownBuildingBlockModel, PrineRo.Models",
	};

	public FlowchartUpgradeWorkerV223()
	{
		Version = new Version(2, 23);
	}

	public void Upgrade(JToken rootToken)
	{
		// Stays 0 when no matching block exists; it is then never used.
		long maxId = 0;
		var foundBlocks = getTextNumber
			.SelectMany(c => FlowchartUpgradeWorkerBase.GetTokenObjectByPropertyValue(rootToken, "$type", c, true))
			.ToList();
		var foundGetSetBlocks = getSetDropDown
			.SelectMany(c => FlowchartUpgradeWorkerBase.GetTokenObjectByPropertyValue(rootToken, "$type", c, true))
			.ToList();
		if (foundBlocks.Any() || foundGetSetBlocks.Any())
		{
			// The document is scanned for its highest id only when new objects will be created.
			maxId = FlowchartUpgradeWorkerBase.GetMaxId(rootToken);
		}
		// Text and number blocks are done before dropdown blocks. Each call advances the shared
		// maxId, so the ids a block gets depend on this order and on how many blocks came before
		// it.
		foreach (var foundBlock in foundBlocks)
		{
			UpdateGetTextNumberBlock(ref maxId, foundBlock);
		}
		foreach (var foundBlock in foundGetSetBlocks)
		{
			UpdateGetSetDropDownBlock(ref maxId, foundBlock);
		}
		// Runs whether or not any blocks were upgraded.
		RemoveRawFromCollections(rootToken);
	}

	/// <summary>
	/// Removes stored raw image data from every image collection entity in the document.
	/// </summary>
	private static void RemoveRawFromCollections(JToken rootToken)
	{
		var images = FlowchartUpgradeWorkerBase.GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.LDataTypes.LImageCollectionEntity, PrineRo.Models", true);
		foreach (var image in images)
		{
			if (image != null)
			{
				RemoveRawFromCollection(image);
			}
		}
	}

	private static void RemoveRawFromCollection(JToken collection)
	{
		// Expects each image collection to hold its items in a "Value" array.
		var value = (collection["Value"] as JArray)!;
		foreach (var item in value.Children())
		{
			(item as JObject)?.Remove("Raw");
		}
	}

	/// <summary>
	/// Does nothing to blocks that have no FlowProperties array.
	/// </summary>
	private void UpdateGetTextNumberBlock(ref long maxId, JToken foundBlock)
	{
		// The block's "$id" becomes the "$ref" target of every new property's ParentBuildingBlock.
		var blockId = foundBlock["$id"]!.ToString();
		if (foundBlock["FlowProperties"] is not JArray properties)
		{
			return;
		}
		// Expects a "Source" property to exist. Its connectors are handed to the new WebElement
		// property and are changed in place.
		var sourceFlowProperty = properties.FirstOrDefault(c => c["Key"]!.ToString() == "Source");
		// The WebElement block goes first in the list; the two wait properties go at the end.
		properties.Insert(0, GetWebElementBlockFlowProperty(ref maxId, blockId, sourceFlowProperty!));
		properties.Add(GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "DOMChange", "WaitDOMChangeTimeout", "WaitDOMChange"));
		properties.Add(GetBooleanNumberBlockFlowProperty(ref maxId, blockId, "Request", "WaitRequestsTimeout", "WaitRequests"));
	}

	/// <summary>
	/// Takes ids in depth-first order. With maxId 100, this property gets 101 and the inner
	/// WebElement gets 102. Its input connector gets 103 and its output connector 104, leaving
	/// maxId at 104.
	/// </summary>
	private JToken GetWebElementBlockFlowProperty(
		ref long maxId,
		string foundBlockId,
		JToken sourceFlowProperty)
	{
		// maxId is advanced before use in every builder, so each new "$id" is one above the
		// previous one and unique.
		maxId++;
		var propertyId = maxId.ToString();
		return new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty, PrineRo.Models"),
			new JProperty("Key", "WebElementBlock"),
			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", foundBlockId),
			}),
			new JProperty("FlowProperties", new JArray
			{
				GetWebElementFlowProperty(ref maxId, foundBlockId, propertyId, sourceFlowProperty),
			}),
			new JProperty("IsMain", true),
			new JProperty("Id", Guid.NewGuid()),
		};
	}

	/// <summary>
	/// Holds the connectors taken over from the old Source property and points back to both the
	/// block and the wrapping block property.
	/// </summary>
	private JToken GetWebElementFlowProperty(
		ref long maxId,
		string foundBlockId,
		string parentFlowPropertyId,
		JToken sourceFlowProperty)
	{
		maxId++;
		var propertyId = maxId.ToString();
		var jObject = new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.WebElementFlowProperty, PrineRo.Models"),
			new JProperty("Key", "WebElement"),
			new JProperty("InputConnector", GetInputConnectorValue(ref maxId, propertyId, sourceFlowProperty["InputConnector"]!)),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId, sourceFlowProperty["OutputConnector"]!)),

			new JProperty("IsMain", true),
			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", foundBlockId),
			}),
			new JProperty("ParentFlowProperty", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),

			new JProperty("Id", Guid.NewGuid()),
		};
		return jObject;
	}


	/// <summary>
	/// Moves the old connector's Id and connectedIds onto the new connector, so existing wires now
	/// attach to the new property. The old connector is changed in place: it gets a fresh Guid and
	/// loses its connectedIds.
	/// </summary>
	protected JObject GetInputConnectorValue(ref long maxId, string parentFlowPropertyId, JToken sourceConnector)
	{
		maxId++;
		var sourceConnectorId = sourceConnector["Id"]!;
		// The old connector needs a new Guid because its previous Id now belongs to the new
		// connector.
		sourceConnector["Id"] = Guid.NewGuid();
		var connectedIds = sourceConnector["connectedIds"]!;
		((sourceConnector as JObject)!).Remove("connectedIds");

		var jObject = new JObject
		{
			new JProperty("$id", maxId.ToString()),
			new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
			new JProperty("ParentFlowPropertyM", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("Direction", "Input"),
			new JProperty("connectedIds", connectedIds),
			new JProperty("Id", sourceConnectorId),

		};
		return jObject;
	}


	/// <summary>
	/// Same hand-over as the input connector. The output connector carries no Direction property.
	/// </summary>
	protected JObject GetOutputConnectorValue(ref long maxId, string parentFlowPropertyId, JToken sourceConnector)
	{
		maxId++;
		var sourceConnectorId = sourceConnector["Id"]!;
		sourceConnector["Id"] = Guid.NewGuid();
		var connectedIds = sourceConnector["connectedIds"]!;
		((sourceConnector as JObject)!).Remove("connectedIds");

		var jObject = new JObject
		{
			new JProperty("$id", maxId.ToString()),
			new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
			new JProperty("ParentFlowPropertyM", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("connectedIds", connectedIds),
			new JProperty("Id", sourceConnectorId),
		};
		return jObject;
	}

	/// <summary>
	/// Groups a boolean flag with a timeout number, for example WaitDOMChange with
	/// WaitDOMChangeTimeout. The boolean is built first, so it takes the lower ids.
	/// </summary>
	private JToken GetBooleanNumberBlockFlowProperty(
		ref long maxId,
		string foundBlockId,
		string booleanNumberBlockFlowPropertyKey,
		string numberPropertyKey,
		string booleanPropertyKey)
	{
		maxId++;
		var bnPropertyId = maxId.ToString();
		return new JObject
		{
			new JProperty("$id", bnPropertyId),
			new JProperty(
				"$type",
				"PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty, PrineRo.Models"),
			new JProperty("FlowProperties", new JArray
			{
				GetBooleanFlowProperty(ref maxId, foundBlockId, bnPropertyId, booleanPropertyKey),
				GetNumberFlowProperty(ref maxId, foundBlockId, bnPropertyId, numberPropertyKey),
			}),
			new JProperty("NumberPropertyKey", numberPropertyKey),
			new JProperty("BooleanPropertyKey", booleanPropertyKey),
			new JProperty("Key", booleanNumberBlockFlowPropertyKey),
			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", foundBlockId),
			}),
			new JProperty("CanHaveValue", false),
			new JProperty("Id", Guid.NewGuid()),
		};
	}

	private JToken GetNumberFlowProperty(
		ref long maxId,
		string parentBlockId,
		string parentFlowPropertyId,
		string key)
	{
		maxId++;
		var propertyId = maxId.ToString();
		var jObject = new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models"),
			new JProperty("Key", key),

			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", parentBlockId),
			}),
			new JProperty("ParentFlowProperty", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("InputConnector", GetInputConnectorValue(ref maxId, propertyId)),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),
			new JProperty("EditorValue", GetNumberEditorValue(ref maxId, 3d)),
			new JProperty("DefaultValue", new JObject
			{
				new JProperty("$ref", maxId.ToString()),
			}),

			new JProperty("Id", Guid.NewGuid()),
		};
		return jObject;
	}

	private JToken GetBooleanFlowProperty(
		ref long maxId,
		string parentBlockId,
		string parentFlowPropertyId,
		string key)
	{
		maxId++;
		var propertyId = maxId.ToString();
		var jObject = new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"),
			new JProperty("Key", key),
			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", parentBlockId),
			}),
			new JProperty("ParentFlowProperty", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("InputConnector", GetInputConnectorValue(ref maxId, propertyId)),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),
			new JProperty("EditorValue", GetBooleanEditorValue(ref maxId, false)),

			new JProperty("Id", Guid.NewGuid()),
		};
		return jObject;
	}

	private void UpdateGetSetDropDownBlock(ref long maxId, JToken foundBlock)
	{
		var blockId = foundBlock["$id"]!.ToString();
		if (foundBlock["FlowProperties"] is not JArray properties)
		{
			return;
		}
		// Expects the block to have a property keyed "BrowserWindow"; all new properties are
		// placed relative to it.
		var sourceFlowProperty = properties.FirstOrDefault(c => c["Key"]!.ToString() == "BrowserWindow");
		var index = properties.IndexOf(sourceFlowProperty!);
		// The index is taken once, so the insert order decides the layout. With [A, BrowserWindow,
		// B] and index 1, Count goes in first to give [A, BrowserWindow, Count, B]. UseOccurrence
		// then goes at the same spot, giving [A, BrowserWindow, UseOccurrence, Count, B]. Source
		// goes in last at index 1, giving [A, Source, BrowserWindow, UseOccurrence, Count, B].
		properties.Insert(index + 1, GetCountFlowProperty(ref maxId, blockId));
		properties.Insert(index + 1, GetUseOccurrenceBlockFlowProperty(ref maxId, blockId));
		properties.Insert(index, GetSourceFlowProperty(ref maxId, blockId));
	}

	/// <summary>
	/// Wraps the occurrence text, the current-index result and the completion signal. All three
	/// point back to this property's id.
	/// </summary>
	private JToken GetUseOccurrenceBlockFlowProperty(ref long maxId, string foundBlockId)
	{
		maxId++;
		var destinationBlockId = maxId.ToString();
		return new JObject
		{
			new JProperty("$id", destinationBlockId),
			new JProperty(
				"$type",
				"PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models"),
			new JProperty("DictionaryKey", "UseOccurrence"),
			new JProperty("FlowProperties", new JArray
			{
				GetDictionaryFlowProperty(ref maxId, foundBlockId, destinationBlockId),
				GetNumberResultFlowProperty(ref maxId, foundBlockId, destinationBlockId),
				GetSignalFlowPropertyExecution(ref maxId, foundBlockId, destinationBlockId),
			}),
			new JProperty("Key", "UseOccuranceBlock"),
			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", foundBlockId),
			}),
			new JProperty("CanHaveValue", false),
			new JProperty("Id", Guid.NewGuid()),
		};
	}

	private JToken GetDictionaryFlowProperty(
		ref long maxId,
		string parentBlockId,
		string parentFlowPropertyId)
	{
		maxId++;
		var propertyId = maxId.ToString();
		var jObject = new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models"),
			new JProperty("DictionaryKey", "UseOccurrence"),
			new JProperty("Key", "UseOccurrence"),

			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", parentBlockId),
			}),
			new JProperty("ParentFlowProperty", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("EditorValue", GetTextEditorValue(ref maxId, "1")),
			new JProperty("DefaultValue", new JObject
			{
				new JProperty("$ref", maxId.ToString()),
			}),
			new JProperty("Id", Guid.NewGuid()),
		};
		return jObject;
	}

	private JToken GetNumberResultFlowProperty(ref long maxId, string parentBlockId, string parentFlowPropertyId)
	{
		maxId++;
		var propertyId = maxId.ToString();
		var jObject = new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty, PrineRo.Models"),
			new JProperty("Key", "CurrentIndex"),
			new JProperty("IsMain", true),

			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", parentBlockId),
			}),
			new JProperty("ParentFlowProperty", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),
			new JProperty("Id", Guid.NewGuid()),
		};
		return jObject;
	}

	private JToken GetSignalFlowPropertyExecution(ref long maxId, string parentBlockId, string parentFlowPropertyId)
	{
		maxId++;
		var propertyId = maxId.ToString();
		var jObject = new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
			new JProperty("Key", "Completed"),
			new JProperty("PropertyType", "Execution"),

			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", parentBlockId),
			}),
			new JProperty("ParentFlowProperty", new JObject
			{
				new JProperty("$ref", parentFlowPropertyId),
			}),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),
			new JProperty("CanHaveValue", false),
			new JProperty("Id", Guid.NewGuid()),
		};
		return jObject;
	}

	/// <summary>
	/// The Count property has only an output connector.
	/// </summary>
	private JToken GetCountFlowProperty(
		ref long maxId,
		string foundBlockId)
	{
		maxId++;
		var propertyId = maxId.ToString();
		return new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
			new JProperty("Key", "Count"),

			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", foundBlockId),
			}),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),

			new JProperty("Id", Guid.NewGuid()),
		};
	}

	/// <summary>
	/// The Source property has both an input and an output connector and no parent flow property.
	/// </summary>
	private JToken GetSourceFlowProperty(
		ref long maxId,
		string foundBlockId)
	{
		maxId++;
		var propertyId = maxId.ToString();
		return new JObject
		{
			new JProperty("$id", propertyId),
			new JProperty("$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models"),
			new JProperty("Key", "Source"),
			new JProperty("ParentBuildingBlock", new JObject
			{
				new JProperty("$ref", foundBlockId),
			}),
			new JProperty("InputConnector", GetInputConnectorValue(ref maxId, propertyId)),
			new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, propertyId)),
			new JProperty("Id", Guid.NewGuid()),
		};
	}

	private JObject GetTextEditorValue(ref long maxId, string value)
	{
		return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models");
	}

	private JObject GetBooleanEditorValue(ref long maxId, bool value)
	{
		return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models");
	}

	private JObject GetNumberEditorValue(ref long maxId, double value)
	{
		return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LNumber, PrineRo.Models");
	}

	public Version Version { get; }
}
