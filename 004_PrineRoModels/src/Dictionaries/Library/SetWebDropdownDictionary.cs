namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Common.Global.Web;
    using PrineRo.Models.Models.LDataTypes;

    public class SetWebDropdownDictionary
    {
        public const string SetByValue = "Set by value";

        public const string SetByText = "Set by text";

        public const string SetByIndex = "Set by index";

        public static readonly LDictionary Dictionary = new LDictionary(
        new Dictionary<string, LSignal>
        {
            { SetByValue, new LText(SetByValue) },
            { SetByText, new LText(SetByText) },
            { SetByIndex, new LText(SetByIndex) }
        });

        /// <summary>
        /// Maps a chosen name to how the dropdown option is matched. For example, "Set by index"
        /// gives Index.
        /// </summary>
        public static WebDropdownSelectionType ToEnum(string actionType)
        {
            switch (actionType)
            {
                case SetByValue:
                    return WebDropdownSelectionType.Value;
                case SetByIndex:
                    return WebDropdownSelectionType.Index;
                // "Set by text", null and any unknown name all give Text, so Text is the fallback.
                default:
                    return WebDropdownSelectionType.Text;
            }
        }
    }
}
