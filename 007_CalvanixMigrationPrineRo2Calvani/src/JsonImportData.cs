using System;
using PrineRo.Entities.Enums;
using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    /// <summary>
    /// Carries one asset through import: its source path, parsed JSON, model type, parent id and
    /// hierarchy type, and the deserialized model.
    /// </summary>
    internal class JsonImportData
    {
        public string JsonPath { get; set; }

        public JObject JObject { get; set; }

        public Type Type { get; set; }

        public Guid ParentId { get; set; }

        public EnumAssetHierarchyType ParentHierarchyType { get; set; }

        public object Model { get; set; }
    }
}
