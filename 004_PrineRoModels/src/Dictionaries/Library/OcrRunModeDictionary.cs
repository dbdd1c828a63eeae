using System.Collections.Generic;
using PrineRo.Common.BusinessEntites;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class OcrRunModeDictionary
    {
        public const string Fast = nameof(Fast);
        public const string Full = nameof(Full);

        /// <summary>
        /// Unknown or null names fall back to Full, the same result as Full itself.
        /// </summary>
        public static OcrRunMode GetOcrRunMode(string mode)
        {
            return mode switch
            {
                Fast => OcrRunMode.Fast,
                Full => OcrRunMode.Full,
                _ => OcrRunMode.Full
            };
        }

        /// <summary>
        /// The texts differ from the keys; GetOcrRunMode takes the key, not the text.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { Full, new LText("Full Mode") },
            { Fast, new LText("Fast speed") }
        });
    }
}
