using System;

namespace PrineRo.Common.Global
{
    /// <summary>
    /// Adds a Date conversion for DateTime values.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static Date ToDate(this DateTime dt)
        {
            return new Date(dt);
        }
    }
}
