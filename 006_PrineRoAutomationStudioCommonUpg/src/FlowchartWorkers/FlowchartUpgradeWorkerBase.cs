using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    internal abstract class FlowchartUpgradeWorkerBase
    {
        protected virtual List<JToken> GetFlowproperties(JToken rootToken, bool isRecursive = true)
        {
            // The non-recursive form only looks at the direct "FlowProperties" child of rootToken.
            return GetNotRefItems(rootToken.SelectTokens(isRecursive ? "$..FlowProperties" : "FlowProperties"));
        }

        protected virtual List<JToken> GetBuildingBlocks(JToken rootToken, bool isRecursive = true)
        {
            var tokens = new List<JToken>();
            // Blocks come from both "BuildingBlockMs" collections and "ParentBuildingBlock" links.
            // Because "$ref" entries are skipped, each serialized block appears once at the place
            // where it is defined.
            tokens.AddRange(GetNotRefItems(
                rootToken.SelectTokens(isRecursive ? "$..BuildingBlockMs" : "BuildingBlockMs")));
            tokens.AddRange(GetNotRefItems(
                rootToken.SelectTokens(isRecursive ? "$..ParentBuildingBlock" : "ParentBuildingBlock")));
            return tokens;
        }

        protected static void ReplaceValue(JToken rootToken, string propertyName, object oldValue, object newValue)
        {
            foreach (var t in rootToken.SelectTokens($"$..{propertyName}"))
            {
                // Equals on the boxed value is type-sensitive; for example, a long 1 does not
                // equal an int 1. JSON null tokens are skipped.
                if (t is JValue valueToken && valueToken.Value != null && valueToken.Value.Equals(oldValue))
                {
                    valueToken.Value = newValue;
                }
            }
        }
        
        protected static void ReplaceContainsValue(JToken rootToken, string propertyName, string oldValue, string newValue)
        {
            foreach (var t in rootToken.SelectTokens($"$..{propertyName}"))
            {
                if (t is JValue valueToken)
                {
                    var value = valueToken.Value?.ToString();
                    // Null JSON values are skipped. Every occurrence of oldValue inside the string
                    // is replaced, not only whole-value matches.
                    if (value != null && value.Contains(oldValue))
                    {
                        valueToken.Value = value.Replace(oldValue, newValue);
                    }
                }
            }
        }

        protected static void ReplaceRefObjects(JToken rootToken, JToken newObject)
        {
            // The clone is inserted at every matching reference. JToken.Replace on a parented
            // token clones it again, so each site gets its own copy, and the caller's object is
            // left untouched.
            var clonedObject = newObject.DeepClone();
            // The new object must carry a "$id"; without it the indexer returns null and
            // Value<string> throws.
            var id = clonedObject["$id"].Value<string>();
            // The "$id" property is kept but nulled, so the inserted copies do not declare the
            // same id again.
            clonedObject["$id"] = null;
            foreach (var oldObject in GetTokenObjectByPropertyValue(rootToken, "$ref", id))
            {
                oldObject.Replace(clonedObject);
            }
        }

        protected static JToken GetTokenObjectByPropertyName(JToken rootToken, string propertyName)
        {
            // Parent.Parent steps from the matched value up through its JProperty to the
            // containing object. Returns null when nothing matches.
            return rootToken.SelectTokens("$.." + propertyName).Select(x => x.Parent.Parent).FirstOrDefault();
        }

        protected static IEnumerable<object> GetPropertyValue(JToken rootToken, string property)
        {
            // Non-value matches, such as objects or arrays, yield null.
            return rootToken.SelectTokens("$.." + property).Select(c => (c as JValue)?.Value);
        }
        
        protected static long GetMaxId(JToken rootToken)
        {
            // Ids that are missing or not numeric count as -1, so an ordinary document yields its
            // largest numeric id. A root with no "$id" at all throws, because Max over an empty
            // sequence of long throws.
            return GetPropertyValue(rootToken, "$id").Select(c => long.TryParse(c?.ToString(), out var id) ? id : -1).Max();
        }

        protected static IEnumerable<JToken> GetTokenObjectByPropertyValue(JToken rootToken, string property, string value, bool isRecursive = true)
        {
            return FlowchartJsonHelper.GetTokenObjectByPropertyValue(rootToken, property, value, isRecursive);
        }
        
        protected static JToken GetTokenObjectById(JToken rootToken, string id)
        {
            return GetTokenObjectByPropertyValue(rootToken, "$id", id).FirstOrDefault();
        }

        protected JToken DeleteFlowPropertyFromBlock(JToken rootToken,
                                                     string blockType, 
                                                     string deleteFlowPropertyType, 
                                                     string deleteFlowPropertyKey = null)
        {
            // Only the match from the last block searched is returned; earlier blocks still lose
            // their matching property, but the returned token reflects a later block that had one,
            // or null if that block had none.
            JToken deleteFlowPropertyJToken = null;

            var blocks = GetTokenObjectByPropertyValue(rootToken, "$type", blockType);
            if (blocks != null && blocks.Any())
            {
                foreach (var block in blocks)
                {
                    if (block["FlowProperties"] is JArray flowProperties)
                    {
                        deleteFlowPropertyJToken = FindFlowProperty(flowProperties, deleteFlowPropertyType, deleteFlowPropertyKey);
                        // Removes at most one matching property per block, namely the first found.
                        if (deleteFlowPropertyJToken != null) flowProperties.Remove(deleteFlowPropertyJToken);
                    }
                }
            }

            return deleteFlowPropertyJToken;
        }

        protected JToken FindFlowProperty(JArray flowProperties, string flowPropertyType, string flowPropertyKey)
        {
            foreach (var flowProperty in flowProperties)
            {
                var type = flowProperty["$type"] as JValue;
                // With a key, both "$type" and "Key" must equal the arguments. Without a key, the
                // first property of the given type wins.
                if (flowPropertyKey != null)
                {
                    var key = flowProperty["Key"] as JValue;
                    // Equals on the raw JValue.Value compares the stored CLR objects, so a string
                    // argument matches only string values.
                    if (type?.Value == null || !type.Value.Equals(flowPropertyType)
                        || key?.Value == null || !key.Value.Equals(flowPropertyKey)) 
                        continue;
                    return flowProperty;
                }

                if (type?.Value != null && type.Value.Equals(flowPropertyType))
                    return flowProperty;
            }

            return null;
        }

        private List<JToken> GetNotRefItems(IEnumerable<JToken> tokens)
        {
            var result = new List<JToken>();
            foreach (var token in tokens)
            {
                if (token is JArray tokenArray)
                {
                    // Array elements that are "$ref" placeholders pointing to an object serialized
                    // elsewhere are skipped, so each real object is returned from its defining
                    // site.
                    var noRefToken = tokenArray.Where(x => x["$ref"] == null);
                    result.AddRange(noRefToken);
                }
                else
                {
                    // A non-array token is tested directly. Indexing a JValue by a string name
                    // throws, so matches are expected to be objects or arrays.
                    if (token["$ref"] == null) result.Add(token);
                }
            }
            return result;
        }

        protected JObject GetEditorValue<T>(ref long maxId, T value, string LType)
        {
            // maxId is shared through ref so that every new object takes the next unused id;
            // callers should seed it from GetMaxId.
            maxId++;
            return new JObject
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", LType),
                new JProperty("Value", value)
            };
        }

        protected JObject GetBooleanEditorValue(ref long maxId, bool value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models");
        }

        protected JObject GetNumberEditorValue(ref long maxId, double value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LNumber, PrineRo.Models");
        }

        private JObject GetTextEditorValue(ref long maxId, string value)
        {
            return GetEditorValue(ref maxId, value, "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models");
        }

        protected JToken GetBooleanNumberBlockFlowProperty(ref long maxId,
                                                           string foundBlockId, 
                                                           string booleanNumberBlockFlowPropertyKey, 
                                                           string numberPropertyKey,
                                                           string booleanPropertyKey)
        {
            // The parent id is taken before the children are built so both children can reference
            // it; the boolean child is built first and so always gets the lower ids. From maxId
            // 10, the parent is "11", the boolean property spans 12–16 and the number property
            // 17–21.
            maxId++;
            var parentFlowPropertyId = maxId.ToString();
            return new JObject
            {
                new JProperty("$id", parentFlowPropertyId),
                new JProperty("$type", "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty, PrineRo.Models"),
                new JProperty("FlowProperties", new JArray
                {
                    GetBooleanFlowProperty(ref maxId, foundBlockId, parentFlowPropertyId, booleanPropertyKey),
                    GetNumberFlowProperty(ref maxId, foundBlockId, parentFlowPropertyId, numberPropertyKey)
                }),
                new JProperty("NumberPropertyKey", numberPropertyKey),
                new JProperty("BooleanPropertyKey", booleanPropertyKey),
                new JProperty("Key", booleanNumberBlockFlowPropertyKey),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", foundBlockId)
                    }),
                new JProperty("CanHaveValue", false),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        protected JToken GetNumberFlowProperty(
            ref long maxId,
            string parentBlockId,
            string parentFlowPropertyId,
            string key,
            double? value = null)
        {
            // Ids are handed out in construction order: this property takes maxId+1, then input
            // connector +2, output connector +3, editor value +4. Starting from maxId 10, the
            // property is "11", the connectors "12" and "13", the editor value "14", and maxId
            // ends at 14.
            maxId++;
            var numberFlowPropertyId = maxId.ToString();
            return new JObject
            {
                new JProperty("$id", numberFlowPropertyId),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models"),
                new JProperty("Key", key),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", parentBlockId)
                    }),
                new JProperty("ParentFlowProperty",
                    new JObject
                    {
                        new JProperty("$ref", parentFlowPropertyId)
                    }),
                new JProperty("InputConnector", GetInputConnectorValue(ref maxId, numberFlowPropertyId)),
                new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, numberFlowPropertyId)),
                new JProperty("EditorValue", GetNumberEditorValue(ref maxId, value ?? 3)),
                new JProperty("DefaultValue",
                    new JObject
                    {
                        new JProperty("$ref", maxId.ToString())
                    }),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        protected JToken GetTextFlowProperty(ref long maxId,
            string parentBlockId,
            string parentFlowPropertyId,
            string key)
        {
            // Unlike the number and boolean variants, this one has no editor value, so it consumes
            // 3 ids.
            maxId++;
            var textFlowPropertyId = maxId.ToString();
            return new JObject
            {
                new JProperty("$id", textFlowPropertyId),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TextFlowProperty, PrineRo.Models"),
                new JProperty("Key", key),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", parentBlockId)
                    }),
                new JProperty("ParentFlowProperty",
                    new JObject
                    {
                        new JProperty("$ref", parentFlowPropertyId)
                    }),
                new JProperty("InputConnector", GetInputConnectorValue(ref maxId, textFlowPropertyId)),
                new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, textFlowPropertyId)),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        protected JToken GetBooleanFlowProperty(
            ref long maxId,
            string parentBlockId,
            string parentFlowPropertyId,
            string key)
        {
            maxId++;
            var booleanFlowPropertyId = maxId.ToString();
            return new JObject
            {
                new JProperty("$id", booleanFlowPropertyId),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"),
                new JProperty("Key", key),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", parentBlockId)
                    }),
                new JProperty("ParentFlowProperty",
                    new JObject
                    {
                        new JProperty("$ref", parentFlowPropertyId)
                    }),
                new JProperty("InputConnector", GetInputConnectorValue(ref maxId, booleanFlowPropertyId)),
                new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, booleanFlowPropertyId)),
                new JProperty("EditorValue", GetBooleanEditorValue(ref maxId, false)),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        /// <summary>
        /// Input connectors carry Direction "Input"; the output connector below has no Direction
        /// property.
        /// </summary>
        protected JObject GetInputConnectorValue(ref long maxId, string parentFlowPropertyId)
        {
            maxId++;
            return new JObject
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
                new JProperty("ParentFlowPropertyM",
                    new JObject
                    {
                        new JProperty("$ref", parentFlowPropertyId)
                    }),
                new JProperty("Direction", "Input"),
                new JProperty("connectedIds", new JArray()),
                new JProperty("Id", Guid.NewGuid())
            };
        }

        protected JObject GetOutputConnectorValue(ref long maxId, string parentFlowPropertyId)
        {
            maxId++;
            return new JObject
            {
                new JProperty("$id", maxId.ToString()),
                new JProperty("$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"),
                new JProperty("ParentFlowPropertyM",
                    new JObject
                    {
                        new JProperty("$ref", parentFlowPropertyId)
                    }),
                new JProperty("connectedIds", new JArray()),
                new JProperty("Id", Guid.NewGuid())
            };
        }
        
        /// <summary>
        /// Always nests one tokenized text child keyed "TokenizedText", which receives the next ids
        /// after this property.
        /// </summary>
        protected JToken GetTypeTextBlockFlowProperty(
            ref long maxId,
            string parentBlockId,
            string key,
            bool isAddFieldVisible)
        {
            maxId++;
            var typeTextBlockFlowPropertyId = maxId.ToString();
            return new JObject
            {
                new JProperty("$id", typeTextBlockFlowPropertyId),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty, PrineRo.Models"),
                new JProperty("IsAddFieldVisible", isAddFieldVisible),
                new JProperty("FlowProperties", new JArray{ GetTokenizedTextFlowProperty(ref maxId, parentBlockId, typeTextBlockFlowPropertyId, "TokenizedText") }),
                new JProperty("Key", key),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", parentBlockId)
                    }),
                new JProperty("Id", Guid.NewGuid())
            };
        }
        
        /// <summary>
        /// Builds an empty-text editor value, using 5 ids in all: the property, two connectors and
        /// the editor value.
        /// </summary>
        protected JToken GetTokenizedTextFlowProperty(ref long maxId,
            string parentBlockId,
            string parentFlowPropertyId,
            string key = "TokenizedText")        {
            maxId++;
            var textFlowPropertyId = maxId.ToString();
            return new JObject
            {
                new JProperty("$id", textFlowPropertyId),
                new JProperty("$type",
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty, PrineRo.Models"),
                new JProperty("Key", key),
                new JProperty("ParentBuildingBlock",
                    new JObject
                    {
                        new JProperty("$ref", parentBlockId)
                    }),
                new JProperty("ParentFlowProperty",
                    new JObject
                    {
                        new JProperty("$ref", parentFlowPropertyId)
                    }),
                new JProperty("InputConnector", GetInputConnectorValue(ref maxId, textFlowPropertyId)),
                new JProperty("OutputConnector", GetOutputConnectorValue(ref maxId, textFlowPropertyId)),
                new JProperty("EditorValue", GetTextEditorValue(ref maxId 
                    , "")),
                new JProperty("Id", Guid.NewGuid())
            };
        }

    }
}
