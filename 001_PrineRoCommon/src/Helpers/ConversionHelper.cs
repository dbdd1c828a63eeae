using System;
using System.Globalization;
using System.Xml.Linq;

namespace PrineRo.Common.Helpers
{
    public static class ConversionHelper
    {
        public static bool TryConvertValue<T>(object value, out T result)
        {
            // Returns false, with result left at default, for null input or for any conversion
            // exception.
            result = default(T);

            if (value == null)
            {
                return false;
            }

            try
            {
                result = (T)ConvertValue(value, typeof(T));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static T ConvertValue<T>(object value)
        {
            return (T)ConvertValue(value, typeof(T));
        }

        public static object ConvertValue(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }

            // Values already of the target type are returned unchanged, before any parsing.
            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(Guid))
            {
                return new Guid(value.ToString());
            }

            if (type == typeof(bool))
            {
                // Only "1" or any casing of "true" gives true. Every other text gives false and
                // never throws.
                return value.ToString().Equals("1") || value.ToString().ToLower().Equals("true");
            }

            if (type.IsEnum)
            {
                // The attribute lookup runs first. Enum.Parse runs only when it returns null, and
                // throws for unknown names.
                return EnumerationHelper.GetValueByAttribute(value.ToString(), type, false) ?? Enum.Parse(type, value.ToString());
            }

            if (type == typeof(XElement))
            {
                return XElement.Parse(value.ToString());
            }

            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                // A long is read as ticks. Any other value is parsed as text in the current
                // culture and treated as UTC when no zone is given.
                return value is long ? new DateTime((long)value) : DateTime.Parse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal);
            }

            if (type == typeof(string))
            {
                return value.ToString();
            }

            // Invariant culture, so "1.5" becomes 1.5 for a double whatever the machine locale.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
