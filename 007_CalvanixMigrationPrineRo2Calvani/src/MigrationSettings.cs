using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal class MigrationSettings : JsonSerializerSettings
    {
        public MigrationSettings(Dictionary<string, Type> jsonMapTypes = null)
        {
            // Without a map, $type is read only where the declared type differs, using the default
            // binder. With a map, every object carries $type and is resolved through the map by
            // name.
            if (jsonMapTypes == null)
            {
                TypeNameHandling = TypeNameHandling.Auto;

                /* If not specified otherwise, Json.Net uses a very verbose type naming format 
                 * that includes the assembly’s full name – hence including the Assembly version number.*/
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple;
            }
            else
            {
                TypeNameHandling = TypeNameHandling.Objects;
                SerializationBinder = new MigrationTypesBinder {JsonMapTypes = jsonMapTypes};
            }

            // Keeps $id/$ref links, so shared or cyclic references come back as the same instance.
            PreserveReferencesHandling = PreserveReferencesHandling.All;
            Formatting = Formatting.None;
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
            NullValueHandling = NullValueHandling.Include;
            MaxDepth = int.MaxValue;
            // Dates read from JSON are converted to UTC.
            DateTimeZoneHandling = DateTimeZoneHandling.Utc;

            DefaultValueHandling = DefaultValueHandling.Include;
        }
    }
}
