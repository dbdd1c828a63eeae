using PrineRo.Models.Models.LDataTypes;
using System;

namespace PrineRo.Models.Converters.Abstractions
{
  /// <summary>
  /// Converts between the two signal types Type1 and Type2. notConvertedValue is the fallback
  /// result, null by default.
  /// </summary>
  public interface IConverter
  {
    TType Convert<TValue, TType>(TValue value, TType notConvertedValue = null)
        where TValue : LSignal
        where TType : LSignal;

    Type Type1 { get; }
    Type Type2 { get; }
  }
}
