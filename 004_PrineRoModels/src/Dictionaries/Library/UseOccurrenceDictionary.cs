using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class UseOccurrenceDictionary
    {
        /// <summary>
        /// Occurrences are counted from one and stored as strings. All is the only non-numeric key.
        /// </summary>
        public const string First = "1";
        public const string Second = "2";
        public const string Third = "3";
        public const string Fourth = "4";
        public const string Fifth = "5";
        public const string All = "All";

        /// <summary>
        /// These keys are literals equal to the constants above, so editing a constant means
        /// editing the literal here too.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>(6) {
                {"1", new LText("1")},
                {"2", new LText("2")},
                {"3", new LText("3")},
                {"4", new LText("4")},
                {"5", new LText("5")},
                {"All", new LText("All")},
            }
        );
    }
}
