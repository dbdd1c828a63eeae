using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineRo.Models.Models.LDataTypes;
using Xunit;

namespace PrineRo.Tests
{
    public class ModelsTests
    {
        // The settings the migration reads old asset files with (MigrationSettings without a type map).
        private static readonly JsonSerializerSettings OldFileSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
            PreserveReferencesHandling = PreserveReferencesHandling.All,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        [Fact]
        public void OldSignalJsonReadsAsTypedSignalsAndWritesBackInTheSameShape()
        {
            const string json = @"{
                ""count"": { ""$type"": ""PrineRo.Models.Models.LDataTypes.LNumber, PrineRo.Models"", ""Value"": 5 },
                ""user"": { ""$type"": ""PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models"", ""Value"": ""admin"" },
                ""logo"": { ""$type"": ""PrineRo.Models.Models.LDataTypes.LImage, PrineRo.Models"", ""Value"": ""5d5e6a43-3b52-4a55-9a5e-2d4c1b3f0a11"", ""ClickPoint"": ""3,4"" },
                ""map"": { ""$type"": ""PrineRo.Models.Models.LDataTypes.LDictionary, PrineRo.Models"", ""Value"": {
                    ""a"": { ""$type"": ""PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models"", ""Value"": true } } }
            }";

            var variables = JsonConvert.DeserializeObject<Dictionary<string, LSignal>>(json, OldFileSettings);

            Assert.Equal(5d, Assert.IsType<LNumber>(variables["count"]).Value);
            Assert.Equal("admin", variables["user"].AsLText.Value);
            Assert.Equal(4d, Assert.IsType<LImage>(variables["logo"]).ClickPoint.Y);
            Assert.True(Assert.IsType<LBoolean>(Assert.IsType<LDictionary>(variables["map"]).Value["a"]).Value);

            var written = JObject.Parse(JsonConvert.SerializeObject(variables, OldFileSettings));
            Assert.Equal(new[] { "$id", "$type", "Value" }, ((JObject)written["count"]).Properties().Select(p => p.Name));
            Assert.Equal(5d, (double)written["count"]["Value"]);
            Assert.True((bool)written["map"]["Value"]["a"]["Value"]);
        }
    }
}
