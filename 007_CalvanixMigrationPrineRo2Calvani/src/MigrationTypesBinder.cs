using System;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal class MigrationTypesBinder : ISerializationBinder
    {
        public Dictionary<string, Type> JsonMapTypes { get; set; }
        public Type BindToType(string assemblyName, string typeName)
        {
            // A generic List name is unpacked to its element type. For example,
            // "System.Collections.Generic.List`1[[Foo.Bar, Asm]]" splits to "Foo.Bar, Asm", giving
            // List<> of the type mapped to "Foo.Bar".
            if (assemblyName != null && assemblyName.ToLower().Equals("mscorlib") &&
                typeName.ToLower().Contains("system.collections.generic.list"))
            {
                var inner = typeName.Split("[[".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1].Replace("]]", "");
                var innerTypes = inner.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                typeName = innerTypes[0];
                assemblyName = innerTypes[1];
                var innerType = GetType(assemblyName, typeName, JsonMapTypes);
                return typeof(List<>).MakeGenericType(innerType);
            }

            return GetType(assemblyName, typeName, JsonMapTypes);
        }

        private Type GetType(string assemblyName, string typeName, Dictionary<string, Type> jsonMapTypes)
        {
            // Lookup is by type name alone and the assembly name is ignored. A name missing from
            // the map throws KeyNotFoundException.
            var type = jsonMapTypes[typeName];

            return type;
        }

        /// <summary>
        /// Only the short type name is written, with no namespace or assembly, so reading it back
        /// needs a map keyed by that short name.
        /// </summary>
        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            assemblyName = null;
            typeName = serializedType.Name;
        }
    }
}
