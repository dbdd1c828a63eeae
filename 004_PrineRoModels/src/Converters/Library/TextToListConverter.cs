using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    /// <summary>
    /// All behavior is inherited: text becomes a one-element list and back.
    /// </summary>
    public class TextToListConverter : BaseListConverter<LText>
    {
    }
}
