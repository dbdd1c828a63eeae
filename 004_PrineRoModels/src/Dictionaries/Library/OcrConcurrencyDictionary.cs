namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Common.BusinessEntites;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Choices for OCR speed. Keys are the names GetConcurrency matches, and values are the labels
    /// shown for them.
    /// </summary>
    public class OcrConcurrencyDictionary
    {
        public const string Regular = "Regular";

        public const string Fast = "Fast";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { Regular, new LText("Low memory")},
                { Fast, new LText("Fast speed")}
            });

        public static OcrConcurrency GetConcurrency(string language)
        {
            switch (language)
            {
                case Fast:
                    return OcrConcurrency.Fast;
                case Regular:
                    return OcrConcurrency.Regular;
                // Null or any unknown name falls back to Regular, the same result as choosing
                // Regular.
                default:
                    return OcrConcurrency.Regular;
            }
        }
    }
}
