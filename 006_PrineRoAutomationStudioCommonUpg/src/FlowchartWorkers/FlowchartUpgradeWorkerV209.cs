using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Adds a "CheckBox" boolean flow property to every type-text building block that lacks one.
    /// </summary>
    internal class FlowchartUpgradeWorkerV209 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV209()
        {
            Version = new Version("2.09");
        }

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            AddTypeAsKeysFlowProperty(rootToken);
        }

        private static void AddTypeAsKeysFlowProperty(JToken rootToken)
        {
            // New $id values continue after the highest existing one so Json.NET reference ids
            // stay unique; throws if the document has no $id or one that is not numeric.
            var maxId = GetPropertyValue(rootToken, "$id").Select(c => long.Parse(c.ToString())).Max();

            var blockTokens = GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.BuildingBlocks.Keyboard.TypeTextBuildingBlockM, PrineRo.Models");

            foreach (var blockToken in blockTokens)
            {
                // A block that already has the checkbox is skipped, so running the upgrade twice
                // adds nothing.
                var checkBoxProperty = GetTokenObjectByPropertyValue(blockToken, "BooleanPropertyKey", "CheckBox").FirstOrDefault();
                if (checkBoxProperty != null)
                    continue;

                // The new property is inserted just before "WaitNoMovement"; a block without that
                // property is left unchanged.
                var waitNoMovementProperty = GetTokenObjectByPropertyValue(blockToken, "BooleanPropertyKey", "WaitNoMovement").FirstOrDefault();
                // The new property gets its parent block from WaitNoMovement's
                // "ParentBuildingBlock" token, so both point to the same block.
                waitNoMovementProperty?.AddBeforeSelf(GetTypeAsKeysFlowProperty(waitNoMovementProperty["ParentBuildingBlock"], ref maxId));
                
            }
        }

        /// <summary>
        /// Increments maxId once per call, so each new flow property takes the next free $id, e.g.
        /// 57 becomes 58.
        /// </summary>
        private static JObject GetTypeAsKeysFlowProperty(JToken parentBlockProperty, ref long maxId)
        {
            maxId++;
            var typeAsKeysFlowPropertyId = maxId;
            // Both connectors point back to the new property through "$ref" to its $id rather than
            // by nesting it.
            var inputConnector = new JObject
                                 {
                                     {"$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"},
                                     {
                                         "ParentFlowPropertyM", new JObject
                                                                {
                                                                    {"$ref", typeAsKeysFlowPropertyId.ToString()}
                                                                }
                                     },
                                     {"Direction", "Input"},
                                     {"connectedIds", new JArray()},
                                     {"Id", Guid.NewGuid()}
                                 };
            // Unlike the input connector, this one carries no "Direction" entry.
            var outputConnector = new JObject
                                  {
                                      {"$type", "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models"},
                                      {
                                          "ParentFlowPropertyM", new JObject
                                                                 {
                                                                     {"$ref", typeAsKeysFlowPropertyId.ToString()}
                                                                 }
                                      },
                                      {"connectedIds", new JArray()},
                                      {"Id", Guid.NewGuid()}
                                  };

            return new JObject
                   {
                       {"$id", typeAsKeysFlowPropertyId.ToString()},
                       {
                           "$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models"
                       },
                       {"Key", "CheckBox"},
                       {
                           "ParentBuildingBlock", parentBlockProperty
                       },
                       {
                           "InputConnector", inputConnector
                       },
                       {
                           "OutputConnector", outputConnector
                       },
                       {"Id", Guid.NewGuid()}
                   };
        }
    }
}
