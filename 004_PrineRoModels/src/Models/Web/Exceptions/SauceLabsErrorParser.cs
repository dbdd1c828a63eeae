using System;
using OpenQA.Selenium;

namespace PrineRo.Models.Models.Web.Exceptions
{
    /// <summary>
    /// Maps known Sauce Labs message fragments to short user messages; the first matching fragment
    /// wins.
    /// </summary>
    public static class SauceLabsErrorParser
    {
        public static bool TryGetMessage(WebDriverException ex, out string defaultMessage)
        {
            // Left empty when no fragment matches.
            defaultMessage = "";
            if (ex.Message.Contains("run out of minutes"))
            {
                defaultMessage = "The license period for the environment has expired";
                return true;
            }

            if (ex.Message.Contains("which are not valid Sauce Labs credentials"))
            {
                defaultMessage = "Authentication failed";
                return true;
            }

            if (ex.Message.Contains("Your account does not have access"))
            {
                defaultMessage = "Your account does not have access to environment";
                return true;
            }

            return false;
        }
    }
}
