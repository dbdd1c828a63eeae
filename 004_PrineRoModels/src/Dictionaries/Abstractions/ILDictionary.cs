using System.Collections;

namespace PrineRo.Models.Dictionaries.Abstractions
{
    /// <summary>
    /// A named choice list held by DictionariesRepository.
    /// </summary>
    public interface ILDictionary : IDictionary
    {
    }
}
