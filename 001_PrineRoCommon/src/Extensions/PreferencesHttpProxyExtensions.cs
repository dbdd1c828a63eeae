using System.Net;
using PrineRo.Common.Global.Preferences;
using Calvanix.Common.Helpers;

namespace PrineRo.Common.Extensions
{
	public static class PreferencesHttpProxyExtensions
	{
		public static System.Net.WebProxy ToSystemNetWebProxy(this PreferencesHttpProxy value)
		{
			var credentials = value.Credentials;
			// A blank user name means the default credentials are used instead.
			var useDefaultCredentials = credentials.IsEmpty;
			var proxy = new System.Net.WebProxy(value.Address, value.BypassProxyInLocalConnection)
			{
				UseDefaultCredentials = useDefaultCredentials
			};
			if (!useDefaultCredentials)
			{
				// The stored password is passed through Crypto.Decrypt before use.
				proxy.Credentials = new NetworkCredential(credentials.UserName, Crypto.Decrypt(credentials.Password), credentials.Domain);
			}
			return proxy;
		}
	}
}
