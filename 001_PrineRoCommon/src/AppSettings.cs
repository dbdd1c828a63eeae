namespace PrineRo.Common
{
    public static class AppSettings
    {
        /// <summary>
        /// Read once at type initialization, from the assembly that contains AppSettings rather
        /// than the entry assembly.
        /// </summary>
        public static readonly string Version = typeof(AppSettings).Assembly.GetName().Version.ToString();
    }
}
