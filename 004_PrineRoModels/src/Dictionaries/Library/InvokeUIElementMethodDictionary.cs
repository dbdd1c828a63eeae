namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Two ways to trigger an element. Each value is text equal to its key.
    /// </summary>
    public class InvokeUIElementMethodDictionary
    {
        public const string Invoke = "Invoke";

        public const string Click = "Click";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { Invoke, new LText(Invoke) },
                { Click, new LText(Click) }
            });
    }
}
