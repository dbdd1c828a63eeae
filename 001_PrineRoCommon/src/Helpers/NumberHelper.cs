namespace PrineRo.Common.Helpers
{
    public static class NumberHelper
    {
        /// <summary>
        /// For a non-negative source, 17 with multipleOf 5 gives 15, or 20 when awayFromSource is
        /// set. A multipleOf of 0 makes rest NaN, so the result is NaN.
        /// </summary>
        public static double Round(double source, int multipleOf, bool awayFromSource = false)
        {
            var rest = source % multipleOf;

            if (rest == 0)
            {
                return source;
            }

            if (!awayFromSource)
            {
                return source - rest;
            }

            return source + (multipleOf - rest);
        }

        /// <summary>
        /// Positive or negative infinity becomes 0; other values are returned unchanged.
        /// </summary>
        public static double SkipInfinity(this double value)
        {
            return double.IsInfinity(value) ? 0d : value;
        }
    }
}
