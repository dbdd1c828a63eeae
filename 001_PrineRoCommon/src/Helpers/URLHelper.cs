using System;
using System.Threading;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Helpers
{
    public static class URLHelper
    {
        public static bool NormalizeURL(CancellationToken cancellationToken, string url, out string normalUrl)
        {
            normalUrl = url;

            var lowerUrl = url?.ToLower();

            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            if (lowerUrl.StartsWith("chrome://")
                || lowerUrl.StartsWith("about:")
                || lowerUrl.StartsWith("http://")
                || lowerUrl.StartsWith("https://")
                || lowerUrl.StartsWith("ftp://")
                || lowerUrl.StartsWith("file://"))
            {
                return true;
            }

            normalUrl = UrlRemoveUnusedStartSymbols(cancellationToken, normalUrl);
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }
            
            if (normalUrl.StartsWith("chrome://")
                || normalUrl.StartsWith("about:")
                || normalUrl.StartsWith("http://")
                || normalUrl.StartsWith("https://")
                || normalUrl.StartsWith("ftp://")
                || normalUrl.StartsWith("file://"))
            {
                return true;
            }

            normalUrl = normalUrl.StartsWith("://")
                ? "http" + normalUrl
                : "http://" + normalUrl;

            return true;
        }

        /// <summary>
        /// Each pass trims the listed characters in a fixed order, so mixed prefixes need several
        /// passes. "._/x" needs two passes to become "x". Cancellation ends the loop with the
        /// partly trimmed string.
        /// </summary>
        public static string UrlRemoveUnusedStartSymbols(CancellationToken cancellationToken, string normalUrl)
        {
            while (normalUrl.StartsWith("/")
                   || normalUrl.StartsWith("\\")
                   || normalUrl.StartsWith(";")
                   || normalUrl.StartsWith(".")
                   || normalUrl.StartsWith(",")
                   || normalUrl.StartsWith(" ")
                   || normalUrl.StartsWith("_")
                   || normalUrl.StartsWith("=")
                   || normalUrl.StartsWith("+")
                   || normalUrl.StartsWith("-")
                   || normalUrl.StartsWith("*")
                   || normalUrl.StartsWith("^")
                   || normalUrl.StartsWith(Environment.NewLine))
            {
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '\\');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '/');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, ';');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '.');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, ',');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, ' ');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '_');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '=');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '+');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '-');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '*');
                normalUrl = UrlStringTrimStart(cancellationToken, normalUrl, '^');
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Removes one newline per pass, after the character trims.
                if (normalUrl.StartsWith(Environment.NewLine))
                {
                    normalUrl = normalUrl.Substring(Environment.NewLine.Length, normalUrl.Length - Environment.NewLine.Length);
                }
            }

            return normalUrl;
        }

        public static string GetAuthenticationUrl(string url, string username, string password)
        {
            const string https = "https://";
            const string http = "http://";

            var prefix = http;
            if (url.StartsWith(https, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                prefix = https;
                url = url.Substring(https.Length);
            }
            else if (url.StartsWith(http, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                url = url.Substring(http.Length);
            }

            return prefix + Uri.EscapeDataString(username ?? string.Empty) + ':' + Uri.EscapeDataString(password ?? string.Empty) + '@' + url;
        }

        /// <summary>
        /// Once cancellation is requested the string is left unchanged, so the calling loop can
        /// stop.
        /// </summary>
        public static string UrlStringTrimStart(CancellationToken cancellationToken, string normalUrl, char c)
        {
            return !cancellationToken.IsCancellationRequested
                ? normalUrl.TrimStart(c)
                : normalUrl;
        }
    }
}
