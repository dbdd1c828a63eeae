using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineRo.AutomationStudio.BusinessEntities;
using PrineRo.Common.Global.Preferences;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineRo.Common.Helpers
{
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Method will load custom user configuration from the file. Every property that can't be set bcause of that that|
        /// some props have changed their settings will use default values
        /// </summary>
        /// <typeparam name="TPreferences"></typeparam>
        /// <param name="preferencesPath"></param>
        /// <returns></returns>
        public static SetValuesResult<TPreferences> CreateConfiguration<TPreferences>(string preferencesPath) where TPreferences : new()
        {
            // An unreadable file or invalid JSON throws here and is not caught.
            var json = JObject.Parse(File.ReadAllText(preferencesPath));
            var hasChanged = false;
            // Properties keep the values set by new TPreferences() unless a JSON value converts
            // successfully.
            var preferences = new TPreferences();


            // Only properties with both a public getter and a public setter are loaded.
            var properties = typeof(TPreferences).GetProperties().Where(a => a.GetSetMethod() != null).Where(a => a.GetGetMethod() != null).ToList();
            foreach (var prop in properties)
            {
                var value = json.Property(prop.Name);
                if (value != null)
                {
                    try
                    {
                        object convertedValue;
                        if (prop.Name == "ControllerUris")
                        {
                            convertedValue = JsonConvert.DeserializeObject<List<ControllerUriItem>>(value.Value.ToString());
                        }
                        else if (prop.Name == "LastMaximizedDashboardWidgetIds")
                        {
                            convertedValue = JsonConvert.DeserializeObject<Dictionary<Guid, Guid>>(value.Value.ToString());
                        }
                        else if (prop.Name.EndsWith("Ids"))
                        {
                            convertedValue = JsonConvert.DeserializeObject<List<Guid>>(value.Value.ToString());
                        }
                        else if (prop.Name == "ControllerHttpProxySettings")
                        {
                            convertedValue = JsonConvert.DeserializeObject<PreferencesHttpProxy>(value.Value.ToString());
                        }
                        else if (prop.Name == "AutomationStudioHttpProxySettings")
                        {
                            convertedValue = JsonConvert.DeserializeObject<PreferencesHttpProxy>(value.Value.ToString());
                        }
                        else
                        {
                            convertedValue = ((JToken) value).ToObject(prop.PropertyType);
                        }
                        prop.SetValue(preferences, convertedValue);
                    }
                    catch
                    {
                        // A value that cannot be converted or assigned keeps its default and marks
                        // the result as changed instead of failing the whole load.
                        hasChanged = true;
                    }
                }
                else
                {
                    // A property missing from the file also counts as changed, so an older file is
                    // reported as degraded.
                    hasChanged = true;
                }
            }

            return new SetValuesResult<TPreferences>(preferences, hasChanged);
        }

        /// <summary>
        /// Structure that contains data after loading from the file
        /// </summary>
        /// <typeparam name="TPreferences"></typeparam>
        public sealed class SetValuesResult<TPreferences>
        {
            public SetValuesResult(TPreferences preferences, bool loadedPreferencesContainedInvalidData)
            {
                Preferences = preferences;
                LoadedPreferencesContainedInvalidData = loadedPreferencesContainedInvalidData;
            }

            /// <summary>
            /// Loaded configuration, even if some props contain incorrect settings
            /// </summary>
            public TPreferences Preferences { get;  }

            /// <summary>
            /// Denotes that settings degrade bcause of incorrect props in json config
            /// </summary>
            public bool LoadedPreferencesContainedInvalidData { get; }
        }
    }
}
