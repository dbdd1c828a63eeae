using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// Ways to find a desktop window. Keys are the constant names; two of the texts add a space
    /// between words.
    /// </summary>
    public class UseDesktopWindowMethodDictionary
    {
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { Title, new LText(Title) },
            { ProcessName, new LText("Process Name") },
            { ExecutionPath, new LText("Execution Path") }
        });

        public const string Title = nameof(Title);
        public const string ProcessName = nameof(ProcessName);
        public const string ExecutionPath = nameof(ExecutionPath);
    }
}
