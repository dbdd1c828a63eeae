using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    /// <summary>
    /// All behavior is inherited: the number becomes a one-element list and back.
    /// </summary>
    public class NumberToListConverter : BaseListConverter<LNumber>
    {
    }
}
