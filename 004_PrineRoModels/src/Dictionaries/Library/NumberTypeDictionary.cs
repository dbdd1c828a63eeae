using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class NumberTypeDictionary
    {
        public const string All = "All";
        public const string Even = "Even";
        public const string Odd = "Odd";

        /// <summary>
        /// All keeps every number. Even and Odd keep only numbers with that parity.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>(3)
            {
                { All, new LText("All numbers") },
                { Even, new LText("Only even") },
                { Odd, new LText("Only odd") },
            }
        );
    }
}
