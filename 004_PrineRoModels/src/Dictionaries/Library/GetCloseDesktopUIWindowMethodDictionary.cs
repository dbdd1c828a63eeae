using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// Choices for how a desktop window is closed, keyed by their display labels.
    /// </summary>
    public class GetCloseDesktopUIWindowMethodDictionary
    {
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>
        {
            { SendWinMessage, new LText(SendWinMessage) },
            { ForceKillProcess, new LText(ForceKillProcess) }
        });

        public const string SendWinMessage = "Send Win message";
        public const string ForceKillProcess = "Force kill process";

        /// <summary>
        /// Only the exact SendWinMessage label maps to that method. Any other string, including
        /// null or a case variant, gives ForceKillProcess.
        /// </summary>
        public static CloseDesktopUIWindowMethod ToEnum(string button)
        {
            if(button == SendWinMessage)
            {
                return CloseDesktopUIWindowMethod.SendWinMessage;
            }
            return CloseDesktopUIWindowMethod.ForceKillProcess;
        }
    }
}
