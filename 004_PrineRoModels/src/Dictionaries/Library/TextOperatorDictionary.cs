using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class TextOperatorDictionary
    {
        public const string Substring = "Substring";
        public const string Replace = "Replace";
        public const string Concat = "Concat";
        public const string Uppercase = "Uppercase";
        public const string Lowercase = "Lowercase";
        public const string Split = "Split";
        /// <summary>
        /// Multi-word keys contain spaces and match their labels exactly, not the constant names.
        /// </summary>
        public const string IndexOf = "Index of";
        public const string LastIndexOf = "Last index of";
        public const string Length = "Length";
        public const string Trim = "Trim";
        public const string PadLeft = "Pad left";
        public const string PadRight = "Pad right";

        /// <summary>
        /// Each key is the same string as its label. Changing a constant's value therefore changes
        /// both what is stored and what matches it.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal> {
                { Substring, new LText("Substring")},
                { Replace, new LText("Replace")},
                { Concat, new LText("Concat")},
                { Uppercase, new LText("Uppercase")},
                { Lowercase, new LText("Lowercase")},
                { Split, new LText("Split")},
                { IndexOf, new LText("Index of")},
                { LastIndexOf, new LText("Last index of")},
                { Length, new LText("Length")},
                { Trim, new LText("Trim")},
                { PadLeft, new LText("Pad left")},
                { PadRight, new LText("Pad right")},
            }
        );
    }
}
