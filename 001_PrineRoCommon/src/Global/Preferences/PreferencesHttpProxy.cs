using System.ComponentModel;
using Newtonsoft.Json;

namespace PrineRo.Common.Global.Preferences
{
    /// <summary>
    /// Defaults to no address, empty credentials and bypassing the proxy for local connections.
    /// </summary>
    public class PreferencesHttpProxy
    {
        public PreferencesHttpProxy()
        {
            Address = string.Empty;
            Credentials = new PreferencesCredentials();
            BypassProxyInLocalConnection = true;
        }

        public string Address { get; set; }

        public PreferencesCredentials Credentials { get; set; }

        [DefaultValue(true)]
        public bool BypassProxyInLocalConnection { get; set; }

        /// <summary>
        /// Derived from Address and not serialized. A whitespace-only address counts as empty.
        /// </summary>
        [JsonIgnore]
        public bool IsNotEmpty => !string.IsNullOrWhiteSpace(Address);
    }
}
