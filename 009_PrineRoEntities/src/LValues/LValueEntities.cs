using System;
using System.Collections.Generic;

namespace PrineRo.Entities.LValues
{
    public class LBooleanEntity : LValueEntity<bool>
    {
    }

    /// <summary>
    /// Date and DateTime both hold a DateTimeOffset; only the type tells them apart.
    /// </summary>
    public class LDateEntity : LValueEntity<DateTimeOffset>
    {
    }

    public class LDateTimeEntity : LValueEntity<DateTimeOffset>
    {
    }

    /// <summary>
    /// Held as double, so integers beyond 2^53 lose precision.
    /// </summary>
    public class LNumberEntity : LValueEntity<double>
    {
    }

    public class LTextEntity : LValueEntity<string>
    {
    }

    /// <summary>
    /// A time span held as ticks.
    /// </summary>
    public class LTimeEntity : LValueEntity<long>
    {
    }

    /// <summary>
    /// Not LValueEntity&lt;T&gt;: a position has no Value, only X and Y.
    /// </summary>
    public class LPositionEntity : LValueEntity
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    /// <summary>
    /// Not LValueEntity&lt;T&gt;: an area is held only in its four fields.
    /// </summary>
    public class LAreaEntity : LValueEntity
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    /// <summary>
    /// C# code; its assembly references are stored in AssemblyReferenceEntity rows.
    /// </summary>
    public class LCodeCSharpEntity : LValueEntity<string>
    {
        public List<AssemblyReferenceEntity> References { get; set; }
    }

    public class AssemblyReferenceEntity : BaseAsset
    {
        public Guid LCodeId { get; set; }

        public string Value { get; set; }
    }
}
