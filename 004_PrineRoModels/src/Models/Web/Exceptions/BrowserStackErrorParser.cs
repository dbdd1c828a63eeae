using System;
using OpenQA.Selenium;

namespace PrineRo.Models.Models.Web.Exceptions
{
    /// <summary>
    /// Maps known BrowserStack message fragments to short user messages; matching is a
    /// case-sensitive substring test on the exception text.
    /// </summary>
    public static class BrowserStackErrorParser
    {
        public static bool TryGetMessage(InvalidOperationException ex, out string defaultMessage)
        {
            // The out value is empty whenever the method returns false.
            defaultMessage = "";
            if (ex.Message.Contains("Invalid username or password"))
            {
                defaultMessage = "Authentication failed";
                return true;
            }

            if (ex.Message.Contains("Automate testing time expired"))
            {
                defaultMessage = "The license period for the environment has expired";
                return true;
            }

            return false;
        }

        /// <summary>
        /// Separate overload because Selenium surfaces this provider's auth failure as a
        /// WebDriverException.
        /// </summary>
        public static bool TryGetMessage(WebDriverException ex, out string defaultMessage)
        {
            defaultMessage = "";
            if (ex.Message.Contains("Authorization required"))
            {
                defaultMessage = "Authentication failed";
                return true;
            }

            return false;
        }
    }
}
