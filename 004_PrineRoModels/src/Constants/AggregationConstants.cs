namespace PrineRo.Models.Constants
{
    public class AggregationConstants
    {
        /// <summary>
        /// Label used for preview runs when grouping run results.
        /// </summary>
        public const string PreviewRun = "(Preview run)";
        public const string LocalEnvironment = "Local";
    }
}
