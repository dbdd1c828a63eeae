namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using System.Windows.Automation;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Window states. Keys match the UI Automation WindowVisualState member names, and each value
    /// wraps that member.
    /// </summary>
    public class WindowVisualStateDictionary
    {
        public const string Normal = "Normal";

        public const string Maximized = "Maximized";

        public const string Minimized = "Minimized";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { Normal, new LEnum<WindowVisualState>(WindowVisualState.Normal)},
                { Maximized, new LEnum<WindowVisualState>(WindowVisualState.Maximized)},
                { Minimized, new LEnum<WindowVisualState>(WindowVisualState.Minimized)}
            });
    }
}
