using System;
using System.Windows;
using PrineRo.Common.Extensions;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToPositionConverter : BaseConverter<LText, LPosition>
    {
        public override LPosition Convert(LText value)
        {
            if (value == null || value.Value.IsNullOrWhiteSpace())
                return null;
            try
            {
                return new LPosition(Point.Parse(NormalizeText(value.Value)));
            }
            catch
            {
                return null;
            }
        }

        public override LText Convert(LPosition value)
        {
            if (value != null)
                return new LText(FormattableString.Invariant($"X:{value.Value.X}") +
                                 FormattableString.Invariant($"; Y:{value.Value.Y}"));
            return null;
        }

        /// <summary>
        /// Example: "x:1; y:2" is upper-cased, then becomes "1,2" for Point.Parse.
        /// </summary>
        public static string NormalizeText(string text)
        {
            text = text.ToUpper();
            // Replacing "; " before ";" leaves no stray space after the separator.
            text = text.Replace("; ", ",");
            text = text.Replace(";", ",");
            text = text.Replace(", ", ",");
            text = text.Replace("X:", "");
            text = text.Replace("Y:", ",");
            // "Y:" became "," right after an existing comma, so the doubled comma is collapsed.
            text = text.Replace(",,", ",");
            return text;
        }
    }
}
