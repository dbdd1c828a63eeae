using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class DesktopElementToTextConverter : BaseConverter<LText, LDesktopElement>
    {
        public override LText Convert(LDesktopElement value)
        {
            var desktopElementInfo = value?.Value;
            var title = desktopElementInfo?.GetTitle();
            var id = desktopElementInfo?.Id;
            // Only a null title falls back to the id; with neither, the result is an empty string.
            return title ?? (id.HasValue ? id.ToString() : string.Empty);
        }
    }
}
