using Newtonsoft.Json;

namespace PrineRo.Common.Global.Preferences
{
    /// <summary>
    /// Every field starts as an empty string, so none is null after construction.
    /// </summary>
    public class PreferencesCredentials
    {
        public PreferencesCredentials()
        {
            UserName = string.Empty;
            Domain = string.Empty;
            Password = string.Empty;
        }

        public string UserName { get; set; }

        public string Domain { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Only the user name decides emptiness; domain and password are ignored.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => string.IsNullOrWhiteSpace(UserName);
    }
}
