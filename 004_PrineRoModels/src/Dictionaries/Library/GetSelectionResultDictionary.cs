using PrineRo.Common.Global.Desktop;
using PrineRo.Models.Models.LDataTypes;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Dictionaries.Library
{
    public static class GetSelectionResultDictionary
    {
        public const string DesktopElements = "UI Element(s)";
        public const string ElementsText = "UI Element(s) Text";

        /// <summary>
        /// Converts an option label to its result kind; the label must match one of the two
        /// constants exactly, case included.
        /// </summary>
        public static GetSelectionResultEnum GetEnumValue(string name)
        {
            switch (name)
            {
                case DesktopElements:
                    return GetSelectionResultEnum.DesktopElements;
                case ElementsText:
                    return GetSelectionResultEnum.ElementsText;
                default:
                    // Any other label, null included, throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Option list offered by the step; its keys are the same labels GetEnumValue accepts.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>()
        {
            {DesktopElements, new LText(DesktopElements)},
            {ElementsText, new LText(ElementsText)}
        });
    }
}
