using PrineRo.Models.Constants;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Environments
{
    /// <summary>
    /// A stored environment: where and how cases run.
    /// </summary>
    public class EnvironmentM : AssetM
    {
        public EnvironmentConnectionType ConnectionType { get; set; }

        public string HostName { get; set; }

        /// <summary>
        /// A local environment runs on this machine; it follows from ConnectionType and is not stored.
        /// </summary>
        [JsonIgnore]
        public bool IsLocal => ConnectionType == EnvironmentConnectionType.Local;
    }
}
