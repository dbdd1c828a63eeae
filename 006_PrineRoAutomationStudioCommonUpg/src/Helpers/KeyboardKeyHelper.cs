using System;
using System.Windows.Input;
using PrineRo.Common.Constants;

namespace PrineRo.AutomationStudio.Common.Helpers
{
    public static class KeyboardKeyHelper
    {
        /// <summary>
        /// Gives the PC keyboard key of the same name, or null when the keyboard has none.
        /// </summary>
        public static KeyboardKey? Convert(Key key)
        {
            return Enum.TryParse("PC_" + key, out KeyboardKey result) ? result : (KeyboardKey?)null;
        }
    }
}
