using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// Choices for changing a desktop window's state.
    /// </summary>
    public class GetUpdateDesktopUIWindowMethodDictionary
    {
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { Maximize, new LText(Maximize) },
            { Minimize, new LText(Minimize) },
            { Restore, new LText(Restore) }
        });

        public const string Maximize = nameof(Maximize);
        public const string Minimize = nameof(Minimize);
        public const string Restore = nameof(Restore);

        /// <summary>
        /// Matching is exact and case-sensitive; any other value, including null, falls back to
        /// Restore.
        /// </summary>
        public static UpdateDesktopUIWindowMethod ToEnum(string mode)
        {
            return mode switch
            {
                Maximize => UpdateDesktopUIWindowMethod.Maximize,
                Minimize => UpdateDesktopUIWindowMethod.Minimize,
                _ => UpdateDesktopUIWindowMethod.Restore
            };
        }
    }
}
