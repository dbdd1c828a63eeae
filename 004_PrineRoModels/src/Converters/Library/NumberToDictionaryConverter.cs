using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    /// <summary>
    /// All behavior is inherited: the number becomes the single entry "item1".
    /// </summary>
    public class NumberToDictionaryConverter : BaseDictionaryConverter<LNumber>
    {
    }
}
