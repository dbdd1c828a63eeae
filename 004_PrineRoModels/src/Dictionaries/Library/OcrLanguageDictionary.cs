namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// OCR languages. Each key here also needs a case in GetLanguageCode, or choosing it yields an
    /// empty code.
    /// </summary>
    public class OcrLanguageDictionary
    {
        public const string Danish = "Danish";

        public const string Dutch = "Dutch";

        public const string German = "German";

        public const string English = "English";

        public const string EnglishXP = "EnglishXP";

        public const string Finnish = "Finnish";

        public const string French = "French";

        public const string Icelandic = "Icelandic";

        public const string Italian = "Italian";

        public const string Norwegian = "Norwegian";

        public const string Spanish = "Spanish";

        public const string Swedish = "Swedish";

        /// <summary>
        /// Only English and EnglishXP get labels that differ from their key, which tells the
        /// regular and fast English choices apart.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { English, new LText("English regular")},
                { EnglishXP, new LText("English fast")},
                { Danish, new LText(Danish)},
                { Dutch, new LText(Dutch)},
                { German, new LText(German)},
                { Finnish, new LText(Finnish)},
                { French, new LText(French)},
                { Icelandic, new LText(Icelandic)},
                { Italian, new LText(Italian)},
                { Norwegian, new LText(Norwegian)},
                { Spanish, new LText(Spanish)},
                { Swedish, new LText(Swedish)},
            });

        /// <summary>
        /// Maps a language name to its code. For example, "German" gives "deu" and "EnglishXP"
        /// gives "eng_xp".
        /// </summary>
        public static string GetLanguageCode(string language)
        {
            switch (language)
            {
                case Danish:
                    return "dan";
                case Dutch:
                    return "nld";
                case German:
                    return "deu";
                case English:
                    return "eng";
                case EnglishXP:
                    return "eng_xp";
                case Finnish:
                    return "fin";
                case French:
                    return "fra";
                case Icelandic:
                    return "isl";
                case Italian:
                    return "ita";
                case Norwegian:
                    return "nor";
                case Spanish:
                    return "spa";
                case Swedish:
                    return "swe";
                // Null or an unknown name gives an empty string rather than an exception, so an
                // empty result means the name was not recognized.
                default:
                    return string.Empty;
            }
        }
    }
}
