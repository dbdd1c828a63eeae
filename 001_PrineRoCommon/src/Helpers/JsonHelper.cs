using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace PrineRo.Common.Helpers
{
    public static class JsonHelper
    {
        /// <summary>
        /// The asset files' format: "$type" where the declared type differs, written as
        /// "FullName, AssemblyName", and "$id"/"$ref" for every object.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
            PreserveReferencesHandling = PreserveReferencesHandling.All,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            NullValueHandling = NullValueHandling.Include,
            DefaultValueHandling = DefaultValueHandling.Include,
            MaxDepth = int.MaxValue,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc
        };

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.Indented, Settings);
        }

        public static string SerializeWithoutIndentation(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, Settings);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public static object Deserialize(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        /// <summary>
        /// The bytes are the text with its byte order mark; without one they are read as UTF-16.
        /// </summary>
        public static T Deserialize<T>(byte[] source)
        {
            using (var reader = new StreamReader(new MemoryStream(source), Encoding.Unicode, true))
            {
                return Deserialize<T>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Null, unreadable or mismatching source gives default(T).
        /// </summary>
        public static T DeserializeOrDefault<T>(byte[] source)
        {
            try
            {
                return Deserialize<T>(source);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
