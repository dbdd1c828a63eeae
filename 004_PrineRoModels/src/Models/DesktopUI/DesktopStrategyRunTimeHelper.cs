using Newtonsoft.Json;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Models.Extensions;
using System.Collections.Generic;
using PrineRo.Models.Exceptions;
using PrineRo.Common.Abstractions;

namespace PrineRo.Models.Models.DesktopUI
{
    public static class DesktopStrategyRunTimeHelper
    {
        public static int? GetRunTimeOccurrence(this string occurrence, IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // A null, empty or blank occurrence means no occurrence was set, so null is returned
            // rather than an error.
            if (occurrence.IsNullOrWhiteSpace())
            {
                return null;
            }
            // Fields are resolved before parsing, so "##n##" style field text with value 3 becomes
            // "3" and parses to 3.
            string occurrenceInString = occurrence.ReplaceFieldsByValue(fields, "##");
            if (int.TryParse(occurrenceInString, out int occurrenceInNumber))
            {
                return occurrenceInNumber;
            }
            // Text still not a whole number after substitution, such as "abc" or "1.5", fails the
            // strategy instead of defaulting.
            throw new InvalidDesktopStrategyException("Cannot parse occurrence '" + occurrenceInString + "'");
        }
    }
}
