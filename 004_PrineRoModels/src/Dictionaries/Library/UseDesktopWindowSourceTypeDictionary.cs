using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// The choice list offers only Define and Element, keyed by their constant names.
    /// </summary>
    public class UseDesktopWindowSourceTypeDictionary
    {
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { Define, new LText(Define) },
            { Element, new LText(Element) }
        });

        public const string Active = nameof(Active);
        public const string Element = nameof(Element);
        public const string Define = nameof(Define);
    }
}
