using PrineRo.Common.Constants;

namespace PrineRo.Common.Global.Preferences
{
	/// <summary>
	/// Each Has flag is only a null check, so an empty string counts as present.
	/// </summary>
	public class WebProxy
	{
		public WebProxy(WebProxyType proxyType, string proxyAutoConfigUrl, string httpProxy, string sslProxy)
		{
			ProxyType = proxyType;
			ProxyAutoConfigUrl = proxyAutoConfigUrl;
			HttpProxy = httpProxy;
			SslProxy = sslProxy;
		}

		public WebProxyType ProxyType { get; }

		public string ProxyAutoConfigUrl { get; }

		public bool HasProxyAutoConfigUrl => ProxyAutoConfigUrl != null;

		public string HttpProxy { get; }

		public bool HasHttpProxy => HttpProxy != null;

		public string SslProxy { get; }

		public bool HasSslProxy => SslProxy != null;
	}
}
