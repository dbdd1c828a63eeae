using System;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Bit flags, so combine them with | and test them with HasFlag or &amp;. No = 0 means no day
    /// is set.
    /// </summary>
    [Flags]
    public enum Weekday
    {
        No = 0,
        Monday = 1,
        Tuesday = 1 << 1,
        Wednesday = 1 << 2,
        Thursday = 1 << 3,
        Friday = 1 << 4,
        Saturday = 1 << 5,
        Sunday = 1 << 6,
        /// <summary>
        /// Workdays = 1+2+4+8+16 = 31, Weekend = 32+64 = 96, EveryDay = 127. Adding a bit above
        /// Sunday would leave EveryDay not covering it.
        /// </summary>
        Workdays = Monday | Tuesday | Wednesday | Thursday | Friday,
        Weekend = Saturday | Sunday,
        EveryDay = Workdays | Weekend
    }
}
