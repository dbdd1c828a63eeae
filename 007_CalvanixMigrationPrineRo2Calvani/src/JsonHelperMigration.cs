using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal static class JsonHelperMigration
    {
        public static JsonSerializerSettings MigrationSettings { get; }

        public static string Serialize(object obj)
        {
            return Serialize(obj, Formatting.Indented);
        }

        public static string Serialize(object obj, Formatting formatting)
        {
            return JsonConvert.SerializeObject(obj, formatting, MigrationSettings);
        }

        public static object Deserialize(string serialized, Type type, Dictionary<string, Type> jsonMapTypes)
        {
            // New settings are built on every call because the binder holds this call's type map.
            var settings = new MigrationSettings(jsonMapTypes);
            return JsonConvert.DeserializeObject(serialized, type, settings);
        }

        public static byte[] WriteJson(string json)
        {
            // Encoding.Unicode is UTF-16 little-endian, and the writer emits a two-byte BOM first.
            // For example, "ab" becomes 6 bytes.
            var jsonBytes = new byte[] { };
            using (var jsonFileStream = new MemoryStream())
            {
                using (var writer = new StreamWriter(jsonFileStream, Encoding.Unicode))
                {
                    writer.Write(json);
                }
                jsonBytes = jsonFileStream.ToArray();
            }

            return jsonBytes;
        }
    }
}
