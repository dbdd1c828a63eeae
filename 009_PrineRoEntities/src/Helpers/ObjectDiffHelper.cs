using System;
using System.Collections;
using System.Linq;
using System.Text;
using PrineRo.Entities.BusinessEntities;

namespace PrineRo.Entities.Helpers
{
    public static class ObjectDiffHelper
    {
        /// <summary>
        /// One line "Name: old -> new" per public property of the new object whose value differs from the same-named property
        /// of the old one; collections are skipped and password values are not written out. Empty when nothing differs.
        /// </summary>
        public static string GetObjectDiffDescription(object oldObject, object newObject)
        {
            if (oldObject == null || newObject == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (var property in newObject.GetType().GetProperties().Where(e => e.CanRead && e.GetIndexParameters().Length == 0))
            {
                if (property.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    continue;
                }

                var oldProperty = oldObject.GetType().GetProperty(property.Name);
                if (oldProperty == null)
                {
                    continue;
                }

                var oldValue = ToText(oldProperty.GetValue(oldObject));
                var newValue = ToText(property.GetValue(newObject));
                if (oldValue == newValue)
                {
                    continue;
                }

                builder.Append(property.Name.IndexOf("Pass", StringComparison.OrdinalIgnoreCase) >= 0
                    ? $"{property.Name}: changed\n"
                    : $"{property.Name}: {oldValue} -> {newValue}\n");
            }

            return builder.ToString().TrimEnd('\n');
        }

        private static string ToText(object value)
        {
            return value is DapperDateTimeOffset date ? date.Value.ToString("O") : value?.ToString();
        }
    }
}
