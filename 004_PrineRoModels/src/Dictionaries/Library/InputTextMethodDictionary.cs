using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class InputTextMethodDictionary
    {
        public const string Text = "Text";
        public const string Password = "Password";

        /// <summary>
        /// Text and Password are separate keys for the same kind of input.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>(2) {
                { Text, new LText("Text") },
                { Password, new LText("Password") },
            }
        );
    }
}
