using System;
using System.Collections.Generic;
using PrineRo.Common.Constants;

namespace PrineRo.Common.Extensions
{
    public static class WeekdayEnumExtensions
    {
        /// <summary>
        /// Each set flag adds one DayOfWeek, always in Monday-to-Sunday order even though DayOfWeek
        /// numbers Sunday first. With no flags set, the list is empty.
        /// </summary>
        public static IReadOnlyCollection<DayOfWeek> ToDaysOfWeek(this Weekday weekdays)
        {
            var result = new List<DayOfWeek>();

            if (weekdays.HasFlag(Weekday.Monday))
            {
                result.Add(DayOfWeek.Monday);
            }

            if (weekdays.HasFlag(Weekday.Tuesday))
            {
                result.Add(DayOfWeek.Tuesday);
            }

            if (weekdays.HasFlag(Weekday.Wednesday))
            {
                result.Add(DayOfWeek.Wednesday);
            }

            if (weekdays.HasFlag(Weekday.Thursday))
            {
                result.Add(DayOfWeek.Thursday);
            }

            if (weekdays.HasFlag(Weekday.Friday))
            {
                result.Add(DayOfWeek.Friday);
            }

            if (weekdays.HasFlag(Weekday.Saturday))
            {
                result.Add(DayOfWeek.Saturday);
            }

            if (weekdays.HasFlag(Weekday.Sunday))
            {
                result.Add(DayOfWeek.Sunday);
            }

            return result;
        }
    }
}
