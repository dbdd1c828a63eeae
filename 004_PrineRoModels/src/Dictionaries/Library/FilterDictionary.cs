using System;
using System.Collections.Generic;

using PrineRo.Common.Global;
using PrineRo.Common.Global.Web;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// Keys and shown texts are the same constants, so the key a setting stores is also what
    /// GetEnumValue receives.
    /// </summary>
    public static class FilterDictionary
    {
        public const String NoFilter = "No Filter";
        public const String StartsWith = "Starts with";
        public const String EndsWith = "Ends with";
        public const String Contains = "Contains";
        public const String Equals_ = "Equals";

        #region methods
        public static WebTextFilterEnum GetEnumValue(String filterMethodString)
        {

            // The strings double as dictionary keys and display text, so a changed constant must
            // still match a case label here; any unmatched string, including null, falls to
            // NoFilter.
            switch (filterMethodString)
            {
                case StartsWith:
                    return WebTextFilterEnum.StartsWith;

                case EndsWith:
                    return WebTextFilterEnum.EndsWith;

                case Contains:
                    return WebTextFilterEnum.Contains;

                case Equals_:
                    return WebTextFilterEnum.Equals;

                default:
                    return WebTextFilterEnum.NoFilter;
            }
        }
        #endregion

        #region data

        /// <summary>
        /// FullDictionary is the only list offering both NoFilter and Equals; the others each leave
        /// one of them out.
        /// </summary>
        public static readonly LDictionary FullDictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { NoFilter, new LText(NoFilter) }, 
                { Equals_, new LText(Equals_) }, 
                { Contains, new LText(Contains) }, 
                { StartsWith, new LText(StartsWith) }, 
                { EndsWith, new LText(EndsWith) }
            });

        /// <summary>
        /// Without Equals, this list can only yield NoFilter, StartsWith, EndsWith or Contains from
        /// GetEnumValue.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { NoFilter, new LText(NoFilter) },
                { StartsWith, new LText(StartsWith) }, 
                { EndsWith, new LText(EndsWith) },
                { Contains, new LText(Contains) }});

        /// <summary>
        /// Compare offers no EndsWith and no NoFilter, so every choice here maps to a real filter.
        /// </summary>
        public static readonly LDictionary CompareDictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { Equals_, new LText(Equals_) }, 
                { StartsWith, new LText(StartsWith) }, 
                { Contains, new LText(Contains) }});

        public static readonly LDictionary WebDropdownDictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { Equals_, new LText(Equals_) }, 
                { Contains, new LText(Contains) },
                { StartsWith, new LText(StartsWith) }, 
                { EndsWith, new LText(EndsWith) }});

        public static readonly LDictionary UseDesktopWindowDictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { Equals_, new LText(Equals_) }, 
                { Contains, new LText(Contains) },
                { StartsWith, new LText(StartsWith) }, 
                { EndsWith, new LText(EndsWith) }});
        #endregion
    }
}
