using System;
using OpenQA.Selenium;

namespace PrineRo.Models.Models.Web.Exceptions
{
    public static class SeleniumErrorParser
    {
        public static string GetMessage(WebDriverException ex, string defaultMessage)
        {
            // This message is shown verbatim instead of the provider text or the default.
            if (ex.Message.Contains("Protected Mode settings are not the same for all zones"))
                return ex.Message;
            // try to recognize provider and show more details

            if (SauceLabsErrorParser.TryGetMessage(ex, out var outMessage))
                return outMessage;

            // Sauce Labs is checked first, so a message matching both providers gets the Sauce
            // Labs text.
            if (BrowserStackErrorParser.TryGetMessage(ex, out outMessage))
                return outMessage;

            // Unrecognised errors fall back to the caller's message.
            return defaultMessage;
        }

        public static string GetMessage(InvalidOperationException ex, string defaultMessage)
        {
            // try to recognize provider and show more details

            if (BrowserStackErrorParser.TryGetMessage(ex, out var outMessage))
                return outMessage;

            return defaultMessage;
        }
    }
}
