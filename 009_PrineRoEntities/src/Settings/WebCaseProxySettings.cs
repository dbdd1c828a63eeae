using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Settings
{
    /// <summary>
    /// The proxy a web flow's browser uses.
    /// </summary>
    public class WebCaseProxySettings : BaseSettingsAsset
    {
        public WebCaseProxyType ProxyType { get; set; }

        public string HttpProxy { get; set; }

        public string SslProxy { get; set; }

        public string ProxyAutoConfigUrl { get; set; }
    }
}
