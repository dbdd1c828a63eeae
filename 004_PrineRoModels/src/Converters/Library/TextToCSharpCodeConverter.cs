using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.Code;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToCSharpCodeConverter : BaseConverter<LText, LCodeCSharp>
    {
        public override LCodeCSharp Convert(LText value)
        {
            // Null text is still wrapped; the result is never null.
            return new LCodeCSharp(new CodeCSharp(value?.Value));
        }

        public override LText Convert(LCodeCSharp value)
        {
            // Any null along the chain gives empty text.
            return new LText(value?.Value?.Body?.SourceCode ?? string.Empty);
        }
    }
}
