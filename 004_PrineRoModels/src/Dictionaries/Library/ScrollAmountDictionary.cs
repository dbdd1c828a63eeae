using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;
using System.Windows.Automation;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// Maps display labels to UI Automation ScrollAmount values, each wrapped as an enum signal.
    /// </summary>
    public class ScrollAmountDictionary
    {
        /// <summary>
        /// The keys are const strings, so they are already set when this field initializer runs.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { LargeDecrement, new LEnum<ScrollAmount>(ScrollAmount.LargeDecrement) },
            { SmallDecrement, new LEnum<ScrollAmount>(ScrollAmount.SmallDecrement) },
            { NoAmount, new LEnum<ScrollAmount>(ScrollAmount.NoAmount) },
            { LargeIncrement, new LEnum<ScrollAmount>(ScrollAmount.LargeIncrement) },
            { SmallIncrement, new LEnum<ScrollAmount>(ScrollAmount.SmallIncrement) },
        });

        public const string LargeDecrement = "Large Decrement";
        public const string SmallDecrement = "Small Decrement";
        public const string NoAmount = "No Amount";
        public const string LargeIncrement = "Large Increment";
        public const string SmallIncrement = "Small Increment";
    }
}
