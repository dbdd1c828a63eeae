using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class VariableScopeDictionary
    {
        public const string Permanent = "Permanent";
        /// <summary>
        /// The stored key is "AutomationRun", but its label reads "Schedule". Match on the key.
        /// </summary>
        public const string ThisAutomationRun = "AutomationRun";
        public const string OnlyThisCase = "Case";

        /// <summary>
        /// Entries run from the narrowest scope, a single case, to Permanent.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary {
            { OnlyThisCase, new LText("Only this case") },
            { ThisAutomationRun, new LText("Schedule") },
            { Permanent, new LText("Permanent") },
        };
    }
}
