using System;

namespace PrineRo.Entities.BusinessEntities
{
    /// <summary>
    /// A date stored through its own Dapper handler as UTC text; a new instance holds the current UTC time.
    /// </summary>
    public class DapperDateTimeOffset
    {
        public DapperDateTimeOffset()
            : this(new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero))
        {
        }

        public DapperDateTimeOffset(DateTimeOffset value)
        {
            Value = value;
        }

        public DateTimeOffset Value { get; set; }

        public static DapperDateTimeOffset Now { get { return new DapperDateTimeOffset(); } }

        public static implicit operator DapperDateTimeOffset(DateTimeOffset value)
        {
            return new DapperDateTimeOffset(value);
        }

        public static implicit operator DateTimeOffset(DapperDateTimeOffset value)
        {
            return value?.Value ?? default(DateTimeOffset);
        }
    }
}
