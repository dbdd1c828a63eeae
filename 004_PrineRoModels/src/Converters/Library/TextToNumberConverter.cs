using System.Globalization;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToNumberConverter : BaseConverter<LText, LNumber>
    {
        public override LNumber Convert(LText value)
        {
            var text = value?.Value;
            // Null and unparsable text both give 0, never null.
            if (text == null) return new LNumber(0);

            var culture = CultureInfo.CurrentCulture;
            var groupSeparator = culture.NumberFormat.NumberGroupSeparator;
            // Float style rejects group separators, so they are stripped first: in en-US "1,234.5"
            // becomes 1234.5.
            text = text.Replace(groupSeparator, string.Empty);
            if (!double.TryParse(text, NumberStyles.Float, culture, out double number))
                return new LNumber(0);
            return number;
        }

        public override LText Convert(LNumber value)
        {
            // Uses the current culture, matching parsing.
            var result = value?.Value.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            return new LText(result);
        }
    }
}
