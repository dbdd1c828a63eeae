using System;
using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Extensions;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToAreaConverter : BaseConverter<LText, LArea>
    {
        public override LArea Convert(LText value)
        {
            // Null or blank text yields null, not an empty area.
            if (value == null || value.Value.IsNullOrWhiteSpace())
                return null;
            try
            {
                return new LArea(CustomRectangle.Parse(NormalizeText(value.Value)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override LText Convert(LArea value)
        {
            if (value != null)
                return new LText(FormattableString.Invariant($"X:{value.Value.X}") +
                                FormattableString.Invariant($"; Y:{value.Value.Y}") +
                                FormattableString.Invariant($"; Width:{value.Value.Width}") +
                                FormattableString.Invariant($"; Height:{value.Value.Height}"));
            return null;
        }

        /// <summary>
        /// Example: "X:1; Y:2; Width:3; Height:4" normalises to "1,2,3,4".
        /// </summary>
        public static string NormalizeText(string text)
        {
            text = text.ToUpper();
            // Upper-casing first lets labels in any letter case match; the width and height labels
            // become separators.
            text = text.Replace("WIDTH:", ",");
            text = text.Replace("HEIGHT:", ",");
            text = TextToPositionConverter.NormalizeText(text);
            return text;
        }
    }
}
