namespace PrineRo.Models.Constants
{
    public class RunScheduleActionConstants
    {
        #region Constants and Fields

        /// <summary>
        /// Each value equals its constant's name through nameof, so renaming a constant also
        /// changes the setting key string.
        /// </summary>
        public const string EmailSubject = nameof(EmailSubject);
        public const string EmailBody = nameof(EmailBody);

        public const string PowershellScript = nameof(PowershellScript);
        public const string PowershellUser = nameof(PowershellUser);
        public const string PowershellPassword = nameof(PowershellPassword);

        public const string HttpRequestUrl = nameof(HttpRequestUrl);
        public const string HttpRequestHeaders = nameof(HttpRequestHeaders);
        public const string HttpRequestPost = nameof(HttpRequestPost);

        #endregion
    }
}
