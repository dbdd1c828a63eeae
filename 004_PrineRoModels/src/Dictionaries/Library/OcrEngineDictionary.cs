using System.Collections.Generic;
using PrineRo.Common.BusinessEntites;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class OcrEngineDictionary
    {
        public const string Default = nameof(Default);
        public const string ABBYY = nameof(ABBYY);

        /// <summary>
        /// Default and any unknown or null name both give OcrEngine.NotSet. Only the exact "ABBYY"
        /// selects that engine.
        /// </summary>
        public static OcrEngine GetOcrEngine(string engine)
        {
            return engine switch
            {
                Default => OcrEngine.NotSet,
                ABBYY => OcrEngine.ABBYY,
                _ => OcrEngine.NotSet
            };
        }

        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { Default, new LText(Default) },
            { ABBYY, new LText(ABBYY) }
        });
    }
}
