using System;

namespace PrineRo.Models.Models.Web.Exceptions
{
    /// <summary>
    /// Carries no message or inner exception; only its type reports the condition.
    /// </summary>
    public class DifferentWebBrowserException : Exception
    {
        public DifferentWebBrowserException()
        { }
    }
}
