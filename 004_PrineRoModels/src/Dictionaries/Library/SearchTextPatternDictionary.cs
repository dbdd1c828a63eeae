using PrineRo.Common.Global.Desktop;
using PrineRo.Models.Models.LDataTypes;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Dictionaries.Library
{
    public static class SearchTextPatternDictionary
    {
        #region Text names

        /// <summary>
        /// These strings are both the display names and the lookup keys, so changing one changes
        /// what GetEnumValue accepts.
        /// </summary>
        public const string Title = "Title";
        public const string Childs = "All children";
        public const string TitleAndChilds = "Title and all children";

        public static SearchUITextPatternEnum GetEnumValue(string name)
        {
            switch (name)
            {
                case Title:
                    {
                        return SearchUITextPatternEnum.Title;
                    }

                case Childs:
                    {
                        return SearchUITextPatternEnum.Children;
                    }

                case TitleAndChilds:
                    {
                        return SearchUITextPatternEnum.TitleAndChildren;
                    }

                default:
                    {
                        // Any name outside the three constants, including null, empty or a
                        // differently cased string, throws; the match is exact and case-sensitive.
                        throw new ArgumentOutOfRangeException();
                    }
            }
        }

        #endregion Text names

        /// <summary>
        /// Each key maps to an LText of the same string, keeping list entries and GetEnumValue in
        /// step.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(new Dictionary<string, LSignal>()
        {
            { Title, new LText(Title) },
            { Childs, new LText(Childs) },
            { TitleAndChilds, new LText(TitleAndChilds) }
        });
    }
}
