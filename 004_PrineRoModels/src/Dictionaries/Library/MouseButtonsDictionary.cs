using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class MouseButtonsDictionary
    {
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Middle = "Middle";

        /// <summary>
        /// The double-click keys contain a space, so they are not the same strings as the enum
        /// member names.
        /// </summary>
        public const string DoubleLeft = "Double Left";
        public const string DoubleRight = "Double Right";
        public const string DoubleMiddle = "Double Middle";

        /// <summary>
        /// This is the full set of six choices: single and double clicks of every button.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>(5)
            {
                { Left, new LText("Left") },
                { Right, new LText("Right") },
                { Middle, new LText("Middle") },
                { DoubleLeft, new LText("Double Left") },
                { DoubleRight, new LText("Double Right") },
                { DoubleMiddle, new LText("Double Middle") },
            }
        );

        /// <summary>
        /// A subset with single clicks only.
        /// </summary>
        public static readonly LDictionary OnlyOneButtonDictionary = new LDictionary(
            new Dictionary<string, LSignal>(3)
            {
                { Left, new LText("Left") },
                { Right, new LText("Right") },
                { Middle, new LText("Middle") },
            }
        );

        /// <summary>
        /// Left and right only, with no middle button.
        /// </summary>
        public static readonly LDictionary SimpleButtonDictionary = new LDictionary(
            new Dictionary<string, LSignal>(2)
            {
                { Left, new LText("Left") },
                { Right, new LText("Right") },
            }
        );

        /// <summary>
        /// Left and right together with their double clicks. There is still no middle button.
        /// </summary>
        public static readonly LDictionary SimpleButtonDoubleDictionary = new LDictionary(
            new Dictionary<string, LSignal>(2)
            {
                { Left, new LText("Left") },
                { Right, new LText("Right") },
                { DoubleLeft, new LText("Double Left") },
                { DoubleRight, new LText("Double Right") },
            }
        );

        /// <summary>
        /// Any other string, including null, falls back to Left, so a misspelled key quietly
        /// becomes a single left click.
        /// </summary>
        public static MouseButtonsEnum ToEnum(string button)
        {
            switch(button)
            {
                case Left:
                    return MouseButtonsEnum.Left;
                case Right:
                    return MouseButtonsEnum.Right;
                case Middle:
                    return MouseButtonsEnum.Middle;
                case DoubleLeft:
                    return MouseButtonsEnum.DoubleLeft;
                case DoubleRight:
                    return MouseButtonsEnum.DoubleRight;
                case DoubleMiddle:
                    return MouseButtonsEnum.DoubleMiddle;
                default:
                    return MouseButtonsEnum.Left;
            }
        }
    }
}
