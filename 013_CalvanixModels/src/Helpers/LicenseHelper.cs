namespace Calvanix.Models.Helpers
{
    public static class LicenseHelper
    {
        /// <summary>
        /// Separates licence keys when several travel in one address.
        /// </summary>
        public const string LicenseUriSeparator = ",";
    }
}
