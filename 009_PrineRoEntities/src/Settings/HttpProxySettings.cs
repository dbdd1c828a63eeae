namespace PrineRo.Entities.Settings
{
    /// <summary>
    /// The proxy the controller itself uses for outgoing HTTP.
    /// </summary>
    public class HttpProxySettings : BaseSettingsAsset
    {
        public string Address { get; set; }

        public string UserName { get; set; }

        public string Domain { get; set; }

        public string Password { get; set; }

        public bool BypassProxyInLocalConnection { get; set; }
    }
}
