using PrineRo.Models.Models.LDataTypes;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools
{
    public static class FlowchartJsonHelper
    {
        /// <summary>
        /// Returns the object that owns each matching property: value token, then its JProperty,
        /// then the containing object.
        /// </summary>
        public static IEnumerable<JToken> GetTokenObjectByPropertyValue(JToken rootToken, string property, string value, bool isRecursive = true)
        {
            // With isRecursive the property is searched at any depth; otherwise the property
            // string is used as the path as given.
            return rootToken.SelectTokens(isRecursive ? "$.." + property : property)
                            .Where(x =>
                                   {
                                       var jValue = x as JValue;
                                       // Only scalar values that equal the given string exactly
                                       // match; objects and arrays are skipped.
                                       return jValue?.Value != null && jValue.Value.Equals(value);
                                   })
                            .Select(x => x.Parent.Parent)
                            .ToList();
        }

        public static List<Guid> GetIdsFromFlowchart<T>(JObject jObject)
            where T : LSignal
        {
            string[] typeNameParts = typeof(T).AssemblyQualifiedName.Split(',');
            string typeName = typeNameParts[0] + "," + typeNameParts[1];
            IEnumerable<JToken> tokenObjects = GetTokenObjectByPropertyValue(jObject, "$type", typeName);
            List<Guid> ids = new List<Guid>();
            foreach (JToken tokenObject in tokenObjects)
            {
                Guid outVariableId;
                // Value can be a bare Guid or an object holding an Id; the bare form is tried
                // first.
                if (Guid.TryParse(tokenObject["Value"]?.ToString(), out outVariableId))
                {
                    ids.Add(outVariableId);
                    continue;
                }

                Guid outId;
                if (Guid.TryParse((tokenObject["Value"] as JObject)?["Id"]?.ToString(), out outId))
                {
                    ids.Add(outId);
                }
            }

            return ids;
        }
    }
}
