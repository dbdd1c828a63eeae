using System;

namespace PrineRo.Common.Global
{
    /// <summary>
    /// A calendar date without a time of day.
    /// </summary>
    public struct Date
    {
        private readonly DateTime value;

        public Date(DateTime dateTime)
        {
            this.value = dateTime.Date;
        }

        public Date(int year, int month, int day) : this(new DateTime(year, month, day))
        {
        }
    }
}
