namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Values used to write to the Windows event log.
    /// </summary>
    public static class EventLogConstants
    {
        /// <summary>
        /// Every entry shares the single event id 7777; the source string is what tells the agent,
        /// controller and studio apart.
        /// </summary>
        public const int EVENT_ID = 7777;
        /// <summary>
        /// Entries go to the standard Application log, so each source must be registered against
        /// that log before writing.
        /// </summary>
        public const string LOG_NAME = "Application";
        public const string SOURCE_CALVANIX_AGENT = "ZENTRIQ AGENT";
        public const string SOURCE_CALVANIX_CONTROLLER = "ZENTRIQ CONTROLLER";
        public const string SOURCE_CALVANIX_STUDIO = "ZENTRIQ STUDIO";
    }
}
