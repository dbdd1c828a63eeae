namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Models.Models.LDataTypes;

    public class HandleWebAlertModeDictionary
    {
        public const string Accept = "Accept";

        public const string Dismiss = "Dismiss";

        public const string Authenticate = "Authenticate";

        public const string SendText = "Send text";

        /// <summary>
        /// Only Accept and Dismiss are offered as choices, and each value is text equal to its key.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { Accept, new LText(Accept)},
                { Dismiss, new LText(Dismiss) }
            });
    }
}
