using System;
using System.Net.Http;
using System.Text;

namespace PrineRo.Common.BusinessEntites
{
    public class HttpResponseMessageExpander
    {
        public HttpResponseMessage ResponseMessage { get; set; }

        public TimeSpan ResponseTime { get; set; }

        /// <summary>
        /// 0 when ResponseMessage is null.
        /// </summary>
        public int ResponseCode => (int?)this.ResponseMessage?.StatusCode ?? 0;

        /// <summary>
        /// Computed on every read. ReadAsStringAsync().Result blocks the caller until the content
        /// is read.
        /// </summary>
        public string ResponseBody => this.GetResponseBody();

        public string ResponseHeaders => this.GetResponseHeaders();

        public string ResponseRow => this.GetResponseRow();

        public bool IsInternalErrorOccur { get; set; }

        public string InternalErrorMessage { get; set; }

        public bool IsCancellationRequested { get; set; }

        private string GetResponseBody()
        {
            return this.ResponseMessage?.Content.ReadAsStringAsync().Result ?? string.Empty;
        }

        /// <summary>
        /// Content headers such as Content-Type come before response headers. A header with several
        /// values gives one line per value.
        /// </summary>
        private string GetResponseHeaders()
        {
            var currentResponseMessage = this.ResponseMessage;
            if (currentResponseMessage == null)
            {
                return string.Empty;
            }

            var strBuilder = new StringBuilder();
            foreach (var headerItem in currentResponseMessage.Content.Headers)
            {
                foreach (var headerItemValue in headerItem.Value)
                {
                    strBuilder.AppendLine(headerItem.Key + ": " + headerItemValue);
                }
            }

            foreach (var headerItem in currentResponseMessage.Headers)
            {
                foreach (var headerItemValue in headerItem.Value)
                {
                    strBuilder.AppendLine(headerItem.Key + ": " + headerItemValue);
                }
            }
            
            return strBuilder.ToString();
        }

        /// <summary>
        /// Layout: request URI, status code, time in seconds, headers, body. 1.23456 s prints as
        /// "1.235", 0.5 s as "0.5", 2 s as "2".
        /// </summary>
        private string GetResponseRow()
        {
            var currentResponseMessage = this.ResponseMessage;

            if (currentResponseMessage == null)
            {
                return string.Empty;
            }

            var strBuilder = new StringBuilder();

            // Needs RequestMessage on the response. HttpClient sets it on responses it returns.
            strBuilder.AppendLine(currentResponseMessage.RequestMessage.RequestUri.OriginalString);
            strBuilder.AppendLine($"Response Status Code: {this.ResponseCode}");
            strBuilder.AppendLine($"Response Time: {Math.Round(this.ResponseTime.TotalSeconds, 3):#0.###}");
            // The header text already ends with a line break, so a blank line separates headers
            // from body.
            strBuilder.AppendLine(this.ResponseHeaders);
            strBuilder.AppendLine(this.ResponseBody);

            return strBuilder.ToString();
        }
    }
}
