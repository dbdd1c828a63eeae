using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Entities.Enums
{
    public static class ReportGroupEnumExtensions
    {
        public static List<ReportGroupEnum> GetMembers(ReportGroupEnum? enumValue)
        {
            var members = new List<ReportGroupEnum>();

            // Null gives an empty list rather than an error.
            if (enumValue == null)
                return members;

            var groupingValue = enumValue.GetValueOrDefault();

            Enum.GetValues(typeof(ReportGroupEnum))
                .OfType<ReportGroupEnum>()
                .ToList()
                .ForEach(x =>
                {
                    // A zero-valued member always matches, and a member combining several bits is
                    // added only when all of its bits are set.
                    if ((groupingValue & x) == x) members.Add(x);
                });

            return members;
        }
    }
}
