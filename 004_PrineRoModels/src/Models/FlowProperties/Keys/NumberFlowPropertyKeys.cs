using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for numeric flow properties. Each key carries two rules, whether the value may be
    /// negative and whether it must be whole, and the static helpers below look these up by key
    /// string.
    /// </summary>
    public class NumberFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.NumberFlowProperty>
    {
        public static NumberFlowPropertyKeys Timeout = new NumberFlowPropertyKeys("Timeout", false, false);
        public static NumberFlowPropertyKeys NoMovementTimeout = new NumberFlowPropertyKeys("NoMovementTimeout", false, false);
        public static NumberFlowPropertyKeys NoChangesTimeout = new NumberFlowPropertyKeys("NoChangesTimeout", false, false);
        public static NumberFlowPropertyKeys Amount = new NumberFlowPropertyKeys("Amount", false, true);
        public static NumberFlowPropertyKeys HorizontalPercentAmount = new NumberFlowPropertyKeys("HorizontalPercentAmount", false, false);
        public static NumberFlowPropertyKeys VerticalPercentAmount = new NumberFlowPropertyKeys("VerticalPercentAmount", false, false);
        public static NumberFlowPropertyKeys RepeatTimes = new NumberFlowPropertyKeys("RepeatTimes", false, true);
        public static NumberFlowPropertyKeys Delay = new NumberFlowPropertyKeys("Delay", false, false);
        public static NumberFlowPropertyKeys Round = new NumberFlowPropertyKeys("Round", false, true);
        public static NumberFlowPropertyKeys Occurrence = new NumberFlowPropertyKeys("Occurrence", false, true);
        public static NumberFlowPropertyKeys OccurrenceLast = new NumberFlowPropertyKeys("OccurrenceLast", false, true);
        public static NumberFlowPropertyKeys Index = new NumberFlowPropertyKeys("Index", false, true);
        public static NumberFlowPropertyKeys Count = new NumberFlowPropertyKeys("Count", false, true);
        public static NumberFlowPropertyKeys Length = new NumberFlowPropertyKeys("Length", false, true);
        public static NumberFlowPropertyKeys LengthRight = new NumberFlowPropertyKeys("LengthRight", false, true);
        public static NumberFlowPropertyKeys CurrentIndex = new NumberFlowPropertyKeys("CurrentIndex", false, true);
        public static NumberFlowPropertyKeys ValueA = new NumberFlowPropertyKeys("ValueA", true, false);
        public static NumberFlowPropertyKeys ValueB = new NumberFlowPropertyKeys("ValueB", true, false);
        public static NumberFlowPropertyKeys Width = new NumberFlowPropertyKeys("Width", true, true);
        public static NumberFlowPropertyKeys Height = new NumberFlowPropertyKeys("Height", true, true);
        public static NumberFlowPropertyKeys X = new NumberFlowPropertyKeys("X", true, true);
        public static NumberFlowPropertyKeys Y = new NumberFlowPropertyKeys("Y", true, true);
        public static NumberFlowPropertyKeys Min = new NumberFlowPropertyKeys("Min", true, false);
        public static NumberFlowPropertyKeys Max = new NumberFlowPropertyKeys("Max", true, false);
        /// <summary>
        /// Shares the string "Min" with Min but is marked integer. Lookups by string cannot tell
        /// the two apart and all answer with Min, the first key registered under that string.
        /// </summary>
        public static NumberFlowPropertyKeys MinInt = new NumberFlowPropertyKeys("Min", true, true);
        /// <summary>
        /// Shares the string "Max" with Max in the same way, so lookups of "Max" answer with Max.
        /// </summary>
        public static NumberFlowPropertyKeys MaxInt = new NumberFlowPropertyKeys("Max", true, true);
        public static NumberFlowPropertyKeys StepInt = new NumberFlowPropertyKeys("Step", true, true);
        public static NumberFlowPropertyKeys Result = new NumberFlowPropertyKeys("Result", true, false);
        public static NumberFlowPropertyKeys FilterValueNumber = new NumberFlowPropertyKeys("FilterValueNumber", true, false);
        public static NumberFlowPropertyKeys NumberResult = new NumberFlowPropertyKeys("NumberResult", true, false);
        public static NumberFlowPropertyKeys Slider = new NumberFlowPropertyKeys("Slider", false, true);
        public static NumberFlowPropertyKeys ResponseTime = new NumberFlowPropertyKeys("ResponseTime", false, false);
        public static NumberFlowPropertyKeys Day = new NumberFlowPropertyKeys("Day", true, true);
        public static NumberFlowPropertyKeys Month = new NumberFlowPropertyKeys("Month", true, true);
        public static NumberFlowPropertyKeys Year = new NumberFlowPropertyKeys("Year", true, true);
        public static NumberFlowPropertyKeys Hour = new NumberFlowPropertyKeys("Hour", true, true);
        public static NumberFlowPropertyKeys Minute = new NumberFlowPropertyKeys("Minute", true, true);
        public static NumberFlowPropertyKeys Second = new NumberFlowPropertyKeys("Second", true, true);
        public static NumberFlowPropertyKeys Millisecond = new NumberFlowPropertyKeys("Millisecond", true, true);
        public static NumberFlowPropertyKeys SheetIndex = new NumberFlowPropertyKeys("SheetIndex", false, true);
        public static NumberFlowPropertyKeys RowIndex = new NumberFlowPropertyKeys("RowIndex", false, true);
        public static NumberFlowPropertyKeys MatchIndex = new NumberFlowPropertyKeys("MatchIndex", false, true);
        public static NumberFlowPropertyKeys WaitDOMChangeTimeout = new NumberFlowPropertyKeys("WaitDOMChangeTimeout", false, false);
        public static NumberFlowPropertyKeys WaitRequestsTimeout = new NumberFlowPropertyKeys("WaitRequestsTimeout", false, false);
        public static NumberFlowPropertyKeys SetCurrentView = new NumberFlowPropertyKeys("SetCurrentView", false, true);
        public static NumberFlowPropertyKeys SetRangeValue = new NumberFlowPropertyKeys("SetRangeValue", false, false);
        public static NumberFlowPropertyKeys Degrees = new NumberFlowPropertyKeys("Degrees", false, false);
        public static NumberFlowPropertyKeys LegacySelect = new NumberFlowPropertyKeys("LegacySelect", false, true);
        public static NumberFlowPropertyKeys EmulationWidth = new NumberFlowPropertyKeys("EmulationWidth", false, true);
        public static NumberFlowPropertyKeys EmulationHeight = new NumberFlowPropertyKeys("EmulationHeight", false, true);
        public static NumberFlowPropertyKeys EmulationPixelRate = new NumberFlowPropertyKeys("EmulationPixelRate", false, true);
        /// <summary>
        /// The static constructor replaces this list. All static field initializers run before the
        /// constructor body, so every key above is already assigned when it is scanned.
        /// </summary>
        private static readonly List<NumberFlowPropertyKeys> KeyList = new List<NumberFlowPropertyKeys>();

        static NumberFlowPropertyKeys()
        {
            // Collects every public static field of this type, so declaring a new public static
            // key is enough to register it. The null filter drops any key field that holds null.
            // KeyList itself is private and never matches.
            KeyList = typeof(NumberFlowPropertyKeys).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField)
                .Where(c => c.FieldType == typeof(NumberFlowPropertyKeys))
                .Select(c => c.GetValue(null) as NumberFlowPropertyKeys)
                .Where(c => c != null)
                .ToList();
        }
        /// <summary>
        /// Read only through the static helpers, which take a key string rather than an instance.
        /// </summary>
        private bool CanBeNegative { get; }

        private bool IsInteger { get; }

        private NumberFlowPropertyKeys(string key, bool canBeNegative, bool isInteger)
        {
            Key = key;
            CanBeNegative = canBeNegative;
            IsInteger = isInteger;
        }
        /// <summary>
        /// Returns null for a null or empty key. Otherwise the key allows negatives and fractions.
        /// It is not added to KeyList, so the helpers treat its string as unknown unless a
        /// registered key already uses it.
        /// </summary>
        public static NumberFlowPropertyKeys Create(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            return new NumberFlowPropertyKeys(key, true, false);
        }
        /// <summary>
        /// True only when a registered key with this string forbids negatives, for example
        /// "Timeout". "ValueA" and unknown strings give false.
        /// </summary>
        public static bool IsCanNotBeNegative(string key)
        {
            return KeyList.Any(c => c.Key == key && !c.CanBeNegative);
        }
        /// <summary>
        /// True only for a registered integer key, for example "RepeatTimes". Unknown strings,
        /// including those from Create, give false.
        /// </summary>
        public static bool IsIntegerValue(string key)
        {
            return KeyList.FirstOrDefault(c => c.Key == key)?.IsInteger == true;
        }
        /// <summary>
        /// Unknown strings count as fractional, so an unregistered key gives false from
        /// IsIntegerValue and true here.
        /// </summary>
        public static bool IsDoubleValue(string key)
        {
            var flowPropertyKeys = KeyList.FirstOrDefault(c => c.Key == key);
            return flowPropertyKeys == null || !flowPropertyKeys.IsInteger;
        }

        /// <summary>
        /// Returns null when no registered key has this string. Keys built by Create are never
        /// returned.
        /// </summary>
        public static NumberFlowPropertyKeys GetFlowPropertyKey(string key)
        {
            return KeyList.FirstOrDefault(c => c.Key == key);
        }
    }
}
