namespace PrineRo.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    using global::PrineRo.Common.BusinessEntites;
    using global::PrineRo.Common.Extensions;
    using global::PrineRo.Common.Global.Logging;
    using global::PrineRo.Common.Global.Preferences;

    using Calvanix.Common.Helpers;

    using Newtonsoft.Json;

    using StringExtensions = global::PrineRo.Common.Extensions.StringExtensions;

    public static class HttpRequestHelper
    {
        #region static fields

        private const string DefaultContentType = "text/plain";

        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        #endregion

        #region public methods

        public static HttpResponseResult HttpRequestExecute(
            string requestMethod,
            string requestHeaders,
            string requestUrl,
            string requestBody,
            bool acceptAnyCertificate,
            int timeOut,
            PreferencesHttpProxy httpProxy,
            CancellationToken cancellationToken)
        {
            var responseExpander = new HttpResponseMessageExpander();

            //set a security cancel token to timeout period
            var cancellationTokenSource = new CancellationTokenSource(timeOut.FromSecondsForWaitSafe());

            // The linked token fires on whichever comes first, the caller's cancellation or the
            // timeout.
            using (var timeoutCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cancellationTokenSource.Token))
            {
                CancellationToken securityCancellationToken = timeoutCancellationToken.Token;

                // The method is matched case-insensitively. A null method falls into the default
                // branch.
                switch (requestMethod?.ToUpper())
                {
                    case "POST":
                        responseExpander = Post(requestUrl, requestHeaders, requestBody, httpProxy, securityCancellationToken, acceptAnyCertificate);
                        break;
                    case "PUT":
                        responseExpander = Put(requestUrl, requestHeaders, requestBody, httpProxy, securityCancellationToken, acceptAnyCertificate);
                        break;
                    case "GET":
                        responseExpander = Get(requestUrl, requestHeaders, httpProxy, securityCancellationToken, acceptAnyCertificate);
                        break;
                    case "DELETE":
                        responseExpander = Delete(requestUrl, requestHeaders, httpProxy, securityCancellationToken, acceptAnyCertificate);
                        break;
                    default:
                        // Only this branch uses the expander created above. Every other branch
                        // replaces it.
                        responseExpander.IsInternalErrorOccur = true;
                        responseExpander.InternalErrorMessage = "Unsupported request method: " + requestMethod;
                        break;
                }
            }

            // On error or cancellation ResponseMessage stays null, so only the error fields are
            // copied. Reading StatusCode here would throw.
            if (responseExpander.IsInternalErrorOccur || responseExpander.IsCancellationRequested)
            {
                return new HttpResponseResult
                {
                    IsInternalErrorOccur = responseExpander.IsInternalErrorOccur,
                    InternalErrorMessage = responseExpander.InternalErrorMessage,
                    IsCancellationRequested = responseExpander.IsCancellationRequested
                };
            }

            return new HttpResponseResult
            {
                ResponseHeaders = responseExpander.ResponseHeaders,
                ResponseCode = responseExpander.ResponseCode,
                ResponseBody = responseExpander.ResponseBody,
                ResponseRow = responseExpander.ResponseRow,
                StatusCode = (int)responseExpander.ResponseMessage.StatusCode,
                TotalSeconds = responseExpander.ResponseTime.TotalSeconds,
                IsInternalErrorOccur = responseExpander.IsInternalErrorOccur,
                InternalErrorMessage = responseExpander.InternalErrorMessage,
                IsCancellationRequested = responseExpander.IsCancellationRequested
            };
        }

        /// <summary>
        /// Used in client to NOT use the full HttpClient api, since it is too
        /// unstable, for some stupid reason, (idle socket connections will not be
        /// removed, even though Connection: Close is specified)
        /// </summary>
        /// <param name="url"></param>
        /// <param name="headers">request url headers</param>
        /// <param name="postData"></param>
        public static void PostWithHttpRequest(string url, IDictionary<string, string> headers, string postData)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Credentials = CredentialCache.DefaultCredentials;
            req.UserAgent = "LeapAgent Client";
            req.Method = "POST";
            req.ContentType = DefaultContentType;

            // Headers run after the defaults above, so they can override them. A key that names a
            // public property of HttpWebRequest, such as ContentType, sets that property instead
            // of being added to Headers.
            foreach (KeyValuePair<string, string> header in headers)
            {
                PropertyInfo foundProperty = req.GetType().GetProperty(header.Key);
                if (foundProperty != null)
                {
                    foundProperty.SetValue(req, header.Value, null);
                }
                else
                {
                    req.Headers.Add(header.Key, header.Value);
                }
            }

            byte[] messageBody = Encoding.UTF8.GetBytes(postData);
            // ContentLength has to be set before GetRequestStream is called.
            req.ContentLength = messageBody.Length;
            using (Stream st = req.GetRequestStream())
            {
                st.Write(messageBody, 0, messageBody.Length);
                st.Close();
            }
            // The response body is never read. The response is opened only so that it can be
            // closed and the connection released.
            using (WebResponse response = req.GetResponse())
            {
                using (Stream s = response.GetResponseStream())
                {
                    if (s != null)
                    {
                        using (var sr = new StreamReader(s))
                        {
                            sr.Close();
                        }
                    }

                    s?.Close();
                }

                response.Close();
            }
        }

        public static HttpResponseMessageExpander Post(
            string url,
            string headers,
            string postData,
            PreferencesHttpProxy httpProxy,
            CancellationToken token,
            bool acceptAnyCertificate = false)
        {
            return UseHttpClient(
                client =>
                {
                    IDictionary<string, string> readHeaders = GetHeaders(headers);
                    client.SetHeaders(readHeaders);

                    // The key lookup is case-sensitive, so only an exact "Content-Type" entry
                    // overrides text/plain.
                    string contentType = readHeaders.ContainsKey("Content-Type") ? readHeaders["Content-Type"] : DefaultContentType;
                    using (var content = new StringContent(postData, Encoding.UTF8, contentType))
                    {
                        // Execute blocks until the request completes, so the content is not
                        // disposed while the request is still being sent.
                        return Execute(async () => await client.PostAsync(url, content, token), token);
                    }
                },
                httpProxy,
                acceptAnyCertificate);
        }

        public static HttpResponseMessageExpander Put(
            string url,
            string headers,
            string postData,
            PreferencesHttpProxy httpProxy,
            CancellationToken token,
            bool acceptAnyCertificate = false)
        {
            return UseHttpClient(
                client =>
                {
                    IDictionary<string, string> readHeaders = GetHeaders(headers);
                    client.SetHeaders(readHeaders);

                    string contentType = readHeaders.ContainsKey("Content-Type") ? readHeaders["Content-Type"] : DefaultContentType;
                    using (var content = new StringContent(postData, Encoding.UTF8, contentType))
                    {
                        return Execute(async () => await client.PutAsync(url, content, token), token);
                    }
                },
                httpProxy,
                acceptAnyCertificate);
        }

        public static HttpResponseMessageExpander Get(
            string url,
            string headers,
            PreferencesHttpProxy httpProxy,
            CancellationToken token,
            bool acceptAnyCertificate = false)
        {
            return UseHttpClient(
                client =>
                {
                    IDictionary<string, string> readHeaders = GetHeaders(headers);
                    client.SetHeaders(readHeaders);

                    return Execute(async () => await client.GetAsync(url, token), token);
                },
                httpProxy,
                acceptAnyCertificate);
        }

        public static HttpResponseMessageExpander Delete(
            string url,
            string headers,
            PreferencesHttpProxy httpProxy,
            CancellationToken token,
            bool acceptAnyCertificate = false)
        {
            return UseHttpClient(
                client =>
                {
                    IDictionary<string, string> readHeaders = GetHeaders(headers);
                    client.SetHeaders(readHeaders);

                    return Execute(async () => await client.DeleteAsync(url, token), token);
                },
                httpProxy,
                acceptAnyCertificate);
        }

        #endregion

        #region private static methods

        private static HttpResponseMessage SendRequest(string url, HttpMethod method, PreferencesHttpProxy httpProxy, CancellationToken token)
        {
            try
            {
                return UseHttpClient(
                           client =>
                               {
                                   var request = new HttpRequestMessage { Method = method };
                                   return client.SendAsync(request, token).Result;
                               },
                           httpProxy);
            }
            catch (Exception e)
            {
                Logger.Error(e, "request failed.");
            }

            return null;
        }

        private static void SetHeaders(this HttpClient client, IDictionary<string, string> headers)
        {
            client.DefaultRequestHeaders.Clear();
            foreach (KeyValuePair<string, string> header in headers)
            {
                // Values are not validated. TryAddWithoutValidation returns false for a header it
                // refuses, such as a content header, and that header is then dropped without any
                // error.
                client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        private static IDictionary<string, string> GetHeaders(string headers)
        {
            var readHeaders = new Dictionary<string, string>();

            // Entries are split on new lines and ';', and headers must not be null. Because of the
            // ';' split, "Content-Type: text/plain; charset=utf-8" becomes two entries:
            // Content-Type = "text/plain" and charset = "utf-8".
            string[] parsedHeaders = headers.Split(new[] { Environment.NewLine, ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string parsedHeader in parsedHeaders)
            {
                int firstIndexOfSymbol = parsedHeader.FirstIndexOf(new[] { ":", "=" });
                // If no separator is found at an index above zero, or the separator is the last
                // character, the whole trimmed entry becomes a name with an empty value. For
                // example, "X-Flag:" gives the name "X-Flag:".
                if (firstIndexOfSymbol > 0 && firstIndexOfSymbol + 1 != parsedHeader.Length)
                {
                    // If a name repeats, the first value is kept.
                    readHeaders.TryAdd(parsedHeader.Substring(0, firstIndexOfSymbol).Trim(), parsedHeader.Substring(firstIndexOfSymbol + 1).Trim());
                }
                else
                {
                    // Unlike the branch above, Add throws ArgumentException if the same bare entry
                    // appears twice.
                    readHeaders.Add(parsedHeader.Trim(), string.Empty);
                }
            }

            return readHeaders;
        }

        private static HttpResponseMessageExpander Execute(Func<Task<HttpResponseMessage>> func, CancellationToken token)
        {
            var result = new HttpResponseMessageExpander();
            var responseTimer = new Stopwatch();
            responseTimer.Start();
            try
            {
                // Result blocks the calling thread and wraps failures in AggregateException, so
                // InternalErrorMessage holds the message of that wrapper.
                result.ResponseMessage = func.Invoke().Result;
                responseTimer.Stop();
            }
            catch (Exception httpClienteError)
            {
                responseTimer.Stop();
                Logger.Error(httpClienteError, "Error sending http(s) request.");
                result.IsInternalErrorOccur = true;
                result.InternalErrorMessage = httpClienteError.Message;
                // The token passed in is the linked one, so a timeout is also reported as a
                // cancellation.
                result.IsCancellationRequested = token.IsCancellationRequested;
            }

            // ResponseTime is set on both the success path and the failure path.
            result.ResponseTime = responseTimer.Elapsed;
            return result;
        }

        private static T UseHttpClient<T>(Func<HttpClient, T> toExecute, PreferencesHttpProxy httpProxy, bool acceptAnyCertificate = false, bool useProxy = true)
        {
            // A new handler and client are created for every call and disposed when it ends, so
            // toExecute must finish all its work with them before it returns.
            using (var handler = new WebRequestHandler())
            {
                if (acceptAnyCertificate)
                {
                    handler.ServerCertificateValidationCallback += (sender, certificate, chain, errors) => true;
                }

                /*
                 * Set Use Proxy
                 */
                if (useProxy && httpProxy != null && httpProxy.IsNotEmpty)
                {
                    handler.UseProxy = true;
                    handler.Proxy = httpProxy.ToSystemNetWebProxy();
                }

                /*
                 * SSL
                 */
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // The SecurityProtocol assignment above is process-wide, so every call here limits
                // all other requests in the process to TLS 1.2.
                using (var client = new HttpClient(handler))
                {
                    return toExecute(client);
                }
            }
        }

        #endregion
    }
}
