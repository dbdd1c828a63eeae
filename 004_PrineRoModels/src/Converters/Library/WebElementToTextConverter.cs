using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class WebElementToTextConverter : BaseConverter<LText, LWebElement>
    {
        public override LText Convert(LWebElement value)
        {
            var tagName = value?.Value?.TagName;
            var id = value?.Value?.Id;
            // Only a null tag name falls back to the id, then to empty text.
            return tagName ?? (id.HasValue ? id.ToString() : "");
        }
    }
}
