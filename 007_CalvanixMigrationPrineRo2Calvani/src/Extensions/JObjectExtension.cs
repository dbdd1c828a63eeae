using System;
using System.Linq;
using Calvanix.Models.Generic.GenericModels.Json;
using Calvanix.Models.Generic.GenericModels.Json.Container;
using Newtonsoft.Json.Linq;

// ReSharper disable CheckNamespace

namespace Calvanix.Migration.PrineRo2Calvanix.Extensions
{
    /// <summary>
    /// Finds identifier tokens inside stored flow JSON so they can be remapped. The type strings
    /// below must match the "$type" values exactly as written in the JSON, in the "Full.Type.Name,
    /// Assembly" form.
    /// </summary>
    internal static class JObjectExtension
    {
        internal static readonly string CustomBuildingBlockMType = "PrineRo.Models.Models.BuildingBlocks.Module.CustomBuildingBlockM, PrineRo.Models";
        internal static readonly string TextFieldFlowProperty = "PrineRo.Models.Models.FlowProperties.DynamicFlowProperties.TextFieldFlowProperty, PrineRo.Models";
        /// <summary>
        /// Matches only custom building blocks directly under Flowchart.BuildingBlockMs, while
        /// SubFlowBlocks matches them at any depth.
        /// </summary>
        internal static readonly string FlowchartSubFlowTemplateIds = $"Flowchart.BuildingBlockMs[?(@.$type == '{CustomBuildingBlockMType}')].TemplateId";
        internal static readonly string TextFieldFlowPropertyTemplateIds = $"$..FlowProperties[?(@.$type == '{TextFieldFlowProperty}')].TemplateId";
        internal static readonly string FlowPropertyTemplateIds = "FlowProperties[*].TemplateId";
        internal static readonly string SubFlowBlocks = $"$..BuildingBlockMs[?(@.$type == '{CustomBuildingBlockMType}')]";


        public static (JToken Main, JToken[] All, JToken[] SubFlowFlowPropertyIds)
            GetIds(this JObject jObject)
        {
            // Null when the document has no top-level Id.
            var main = jObject.GetToken(nameof(JFlow<JObject>.Id));
            var subFlowFlowPropertyIds = jObject.GetSubFlowFlowPropertyIds();
            // These ids are left out of the general id list below.
            var except = new[] {main}
                .Concat(jObject.GetEditorValueIds())
                .Concat(subFlowFlowPropertyIds)
                .ToArray();
            // JToken has no == overload, so this exclusion compares by reference: only these exact
            // token instances are dropped, not other tokens with the same value.
            var allIds = jObject.GetTokensSafe("$..Id")
                .Where(token => except.All(excluded => excluded != token))
                .ToArray();
            return (main, allIds, subFlowFlowPropertyIds);
        }

        public static JToken[] GetConnectedIds(this JObject jObject)
        {
            // Each connectedIds entry is an array of serialized tuples with Item1 and Item2
            // fields. Both sides are collected, and a missing side is dropped.
            return jObject.GetTokensSafe("$..connectedIds")
                .SelectMany(b => b.SelectMany(pair => new[] {pair.GetToken(nameof(ValueTuple<JToken, JToken>
                        .Item1)), pair.GetToken(nameof(ValueTuple<JToken, JToken>.Item2))}))
                .Where(id => id != null).ToArray();
        }

        public static JToken[] GetVariationIds(this JObject jObject)
        {
            return jObject.GetArrayTokens("$..VariationIds");
        }

        public static JToken[] GetSubFlowFlowPropertyIds(this JObject jObject)
        {
            return jObject.GetTokensSafe(FlowPropertyTemplateIds);
        }

        public static JToken[] GetEnvironmentIds(this JObject jObject)
        {
            return jObject.GetArrayTokens("$..EnvironmentIds");
        }

        public static JToken[] GetProjectIds(this JObject jObject)
        {
            return jObject.GetTokensSafe("$..ProjectId");
        }

        public static JToken[] GetScheduleIds(this JObject jObject)
        {
            return jObject.GetTokensSafe("$..ScheduleId");
        }

        public static JToken[] ProjectIdList(this JObject jObject)
        {
            return jObject.GetArrayTokens("$..ProjectIdList");
        }

        public static JToken[] GetEnvironmentIdList(this JObject jObject)
        {
            return jObject.GetArrayTokens("$..EnvironmentIdList");
        }

        public static JToken[] GetScheduleIdList(this JObject jObject)
        {
            return jObject.GetArrayTokens("$..ScheduleIdList");
        }

        public static JToken[] GetCaseIds(this JObject jObject)
        {
            return jObject.GetArrayTokens("$..CaseIds");
        }

        public static JToken[] GetValueIds(this JObject jObject)
        {
            return jObject.GetTokensSafe("$..Value");
        }

        public static JToken[] GetCollectionIds(this JObject jObject)
        {
            return jObject.GetTokensSafe("$..CollectionId");
        }

        public static JToken[] GetEditorValueIds(this JObject jObject)
        {
            return jObject.GetTokensSafe("$..EditorValue.Value.Id");
        }

        public static JToken[] GetTemplateIds(this JToken jObject)
        {
            return jObject.GetTokensSafe("$..TemplateId");
        }

        public static JToken[] GetFlowPropertyTemplateIds(this JToken jObject)
        {
            return jObject.GetTokensSafe(FlowPropertyTemplateIds);
        }

        public static JToken[] GetTextFieldFlowPropertyTemplateIds(this JToken jObject)
        {
            return jObject.GetTokensSafe(TextFieldFlowPropertyTemplateIds).ToArray();
        }

        public static (JToken TemplateId, JToken[] SubFlowFlowPropertyTemplateIds)[]
            GetSubFlowBlockPropertyTemplateIds(this JObject jObject)
        {
            // One entry per sub-flow block: its own TemplateId, which may be null, and the
            // TemplateIds of its direct FlowProperties.
            return jObject.GetTokensSafe(SubFlowBlocks).ToArray()
                .Select(b => (b.GetToken(nameof(FlowModelBase.TemplateId)), b.GetFlowPropertyTemplateIds())).ToArray();
        }

        /// <summary>
        /// Matches that are not arrays are ignored. Matched arrays are flattened, so two matches
        /// [a,b] and [c] give [a,b,c].
        /// </summary>
        public static JToken[] GetArrayTokens(this JToken jObject, string tokenName)
        {
            return jObject.GetTokensSafe(tokenName).OfType<JArray>().SelectMany(b => b).ToArray();
        }

        /// <summary>
        /// The result is never null, and no matches gives an empty array.
        /// </summary>
        public static JToken[] GetTokensSafe(this JToken jObject, string tokenName)
        {
            return jObject.SelectTokens(tokenName)?.ToArray() ?? new JToken[0];
        }

        public static JToken GetToken(this JToken jObject, string tokenName)
        {
            // With errorWhenNoMatch false, a missing path returns null instead of throwing.
            return jObject.SelectToken(tokenName, false);
        }
    }
}
