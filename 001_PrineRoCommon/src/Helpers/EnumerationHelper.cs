namespace PrineRo.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;
    using PrineRo.Common.Components;

    /// <summary>
    /// Provides methods to invoke with enumerations
    /// </summary>
    public static class EnumerationHelper
    {
        #region methods

        #region public

        /// <summary>
        /// Gets all values and descriptions for T
        /// </summary>
        /// <typeparam name="T">
        /// The enumeration type
        /// </typeparam>
        /// <param name="orderSelector">
        /// Order function, default null
        /// </param>
        /// <param name="filter">
        /// Filter function, default null
        /// </param>
        /// <returns>
        /// a list of all values with the correct description
        /// </returns>
        public static IEnumerable<Tuple<T, string>> GetAllValuesAndDescriptions<T>(
            Func<T, int>
            orderSelector = null,
            Func<T, bool> filter = null)
            where T : struct, IConvertible, IComparable, IFormattable
        {
            // The generic constraints also admit non-enum structs such as int, so the enum check
            // has to happen at run time.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an Enumeration type");
            }

            // Without an order selector, items keep the order Enum.GetValues gives, which is by
            // numeric value rather than by declaration.
            IEnumerable<T> items = Enum.GetValues(typeof(T)).Cast<T>();
            if (orderSelector != null)
            {
                // OrderBy is stable, so values with the same order key keep their numeric order.
                items = items.OrderBy(orderSelector);
            }

            if (filter != null)
            {
                // The filter is applied after ordering, and Where keeps the order, so the result
                // is the ordered subset.
                items = items.Where(filter);
            }

            // ToList runs the selectors once here, so later enumerations of the result do not call
            // them again. The cast through object is needed because a generic T cannot be
            // converted to Enum directly.
            return items.Select(a => new Tuple<T, string>(a, ((Enum)(object)a).GetDescription())).ToList();
        }

        /// <summary>
        /// Gets all descriptions for T
        /// </summary>
        /// <typeparam name="T">
        /// The enumeration type
        /// </typeparam>
        /// <returns>
        /// a list of all descriptions
        /// </returns>
        public static IEnumerable<string> GetAllDescriptions<T>()
            where T : struct, IConvertible, IComparable, IFormattable
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an Enumeration type");
            }

            // Cast<Enum> boxes each value so that the GetDescription extension can be called on
            // it.
            return Enum.GetValues(typeof(T))
                .Cast<Enum>()
                .Select(a => a.GetDescription()).ToList();
        }

        /// <summary>
        /// Gets all values for T
        /// </summary>
        /// <typeparam name="T">
        /// The enumeration type
        /// </typeparam>
        /// <returns>
        /// a list of all values
        /// </returns>
        public static IEnumerable<T> GetAllValues<T>()
            where T : struct, IConvertible, IComparable, IFormattable
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an Enumeration type");
            }

            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        /// Gets the description of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a description from
        /// </param>
        /// <returns>
        /// the <see cref="string"/>.
        /// </returns>
        public static string GetDescription(this Enum value)
        {
            // Falls back to ToString. A number with no named member, or a combination of flags,
            // has no matching field and so always gets this fallback.
            return GetEnumerationAttribute<DescriptionAttribute, string>(value, attribute => attribute.Description, value.ToString());
        }

        /// <summary>
        /// Gets the group description of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a group description from
        /// </param>
        /// <returns>
        /// the <see cref="string"/>.
        /// </returns>
        public static string GetGroupDescription(this Enum value)
        {
            return GetEnumerationAttribute<GroupDescriptionAttribute, string>(value, attribute => attribute.Description, value.ToString());
        }

        /// <summary>
        /// Gets the preview of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a preview from
        /// </param>
        /// <returns>
        /// the <see cref="string"/>.
        /// </returns>
        public static string GetPreview(this Enum value)
        {
            return GetEnumerationAttribute<PreviewAttribute, string>(value, attribute => attribute.Preview, value.ToString());
        }

        /// <summary>
        /// Gets the order of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a order from
        /// </param>
        /// <returns>
        /// the <see cref="int"/>.
        /// </returns>
        public static int GetOrder(this Enum value)
        {
            // A member without an OrderAttribute yields -2.
            return GetEnumerationAttribute<OrderAttribute, int>(value, attribute => attribute.Order, -2);
        }

        /// <summary>
        /// Gets the id of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a id from
        /// </param>
        /// <returns>
        /// the <see cref="int"/>.
        /// </returns>
        public static int GetId(this Enum value)
        {
            // A member without an IdAttribute yields -1.
            return GetEnumerationAttribute<IdAttribute, int>(value, attribute => attribute.Id, -1);
        }

        /// <summary>
        /// Gets is available property of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a IsAvailable property from
        /// </param>
        /// <returns>
        /// the <see cref="bool"/>.
        /// </returns>
        public static bool IsAvailable(this Enum value)
        {
            // A member without the attribute counts as available.
            return GetEnumerationAttribute<IsAvailableAttribute, bool>(value, a => a.IsAvailable, true);
        }

        /// <summary>
        /// Gets is positive property of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a IsPositive property from
        /// </param>
        /// <returns>
        /// the <see cref="bool"/>.
        /// </returns>
        public static bool IsPositive(this Enum value)
        {
            // A member without the attribute counts as positive.
            return GetEnumerationAttribute<IsPositiveAttribute, bool>(value, a => a.IsPositive, true);
        }

        public static bool IsCaptureAvailable(this Enum value)
        {
            // Reads the IsAvailable property of IsCaptureAvailableAttribute. A member without it
            // counts as capture-available.
            return GetEnumerationAttribute<IsCaptureAvailableAttribute, bool>(value, a => a.IsAvailable, true);
        }

        /// <summary>
        /// Gets the size of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a size from
        /// </param>
        /// <returns>
        /// the <see cref="Size"/>.
        /// </returns>
        public static Size GetSize(this Enum value)
        {
            // A member without a SizeAttribute yields an empty 0 x 0 size.
            return GetEnumerationAttribute<SizeAttribute, Size>(value, attribute => attribute.Size, new Size(0, 0));
        }

        /// <summary>
        /// Gets the specifier of an enumeration
        /// </summary>
        /// <param name="value">
        /// The value to get a specifier from
        /// </param>
        /// <returns>
        /// the <see cref="string"/>.
        /// </returns>
        public static string GetSpecifier(this Enum value)
        {
            // Unlike GetDescription, a member without the attribute yields an empty string rather
            // than its name.
            return GetEnumerationAttribute<SpecifierAttribute, string>(value, attribute => attribute.Value, string.Empty);
        }

        public static String GetRepresentation(this Enum value)
        {
            // Replace removes every occurrence, not only a leading prefix. For example,
            // "PC_Chrome" becomes "Chrome" and "A_Mac_B" becomes "A_B". This value is used only
            // when no RepresentationAttribute is present.
            var defaultValue = value.ToString()
                .Replace("PC_", string.Empty)
                .Replace("Mac_", string.Empty);

            return GetEnumerationAttribute<RepresentationAttribute, string>(
                value,
                attribute => attribute.Representation,
                defaultValue);
        }

        public static string GetProcessName(this Enum value)
        {
            return GetEnumerationAttribute<ProcessNameAttribute, string>(value, a => a.Name, String.Empty);
        }

        /// <summary>
        /// name of split browser type
        /// </summary>
        public static string GetBrowserNameCapability(this Enum value)
        {
            // A member without the attribute falls back to its member name.
            return GetEnumerationAttribute<BrowserNameCapabilityAttribute, string>(value, a => a.Name, value.ToString());
        }




        public static string GetXmlEnumerationAttribute<T>(this Enum value)
        {
            // Falls back to the member name when no XmlEnumAttribute is present.
            return GetEnumerationAttribute<XmlEnumAttribute, string>(value, attribute => attribute.Name, value.ToString());
        }

        /// <summary>
        /// Gets the description of an enumeration
        /// </summary>
        /// <param name="attributeName">
        /// The attribute Name
        /// </param>
        /// <param name="type">
        /// The type of the enumeration
        /// </param>
        /// <param name="useAttributeIfValueNotFound">
        /// if true, return the attributeName, otherwise return null
        /// </param>
        /// <returns>
        /// the enumeration or null
        /// </returns>
        public static object GetValueByAttribute(string attributeName, Type type, bool useAttributeIfValueNotFound = true)
        {
            // The first matching field wins. A field that has an XmlEnumAttribute is matched only
            // by that name and never by its member name.
            foreach (FieldInfo field in type.GetFields())
            {
                var attribute =
                    (Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute)) as XmlEnumAttribute);
                if (attribute == null)
                {
                    if (field.Name == attributeName)
                    {
                        return field.GetValue(null);
                    }
                }
                else if (attribute.Name == attributeName)
                {
                    return field.GetValue(null);
                }
            }

            if (!useAttributeIfValueNotFound)
            {
                return null;
            }

            // When nothing matches, the input string itself is returned instead of an enum value,
            // so callers have to check the type of the result.
            return attributeName;
        }

        /// <summary>
        /// Gets enum value by its attribute
        /// </summary>
        /// <typeparam name="TEnum">
        /// type of enum
        /// </typeparam>
        /// <typeparam name="TAttributeValue">
        /// value type of attribute
        /// </typeparam>
        /// <param name="attributeValue">
        /// Value of attribute
        /// </param>
        /// <param name="getAttributeValue">
        /// function to return attribute value from enum value
        /// </param>
        /// <returns>
        /// <see cref="TEnum"/>
        /// </returns>
        public static TEnum? GetValueByAttributeValue<TEnum, TAttributeValue>(TAttributeValue attributeValue, Func<TEnum, TAttributeValue> getAttributeValue) where TEnum : struct, IConvertible
        {
            // Values are tried in Enum.GetValues order and the first match wins. object.Equals is
            // used, so a null attribute value matches a selector that returns null.
            foreach (TEnum enumValue in Enum.GetValues(typeof(TEnum)))
            {
                if (Equals(attributeValue, getAttributeValue(enumValue)))
                {
                    return enumValue;
                }
            }

            // Null means no value of TEnum maps to attributeValue.
            return null;
        }

        /// <summary>
        /// Gets the description of an enumeration
        /// </summary>
        /// <param name="attributeName">
        /// The Description Name
        /// </param>
        /// <param name="type">
        /// The type of the enumeration
        /// </param>
        /// <param name="useAttributeIfValueNotFound">
        /// if true, return the attributeName, otherwise return null
        /// </param>
        /// <returns>
        /// the enumeration or null
        /// </returns>
        public static object GetValueByDescription(string attributeName, Type type, bool useAttributeIfValueNotFound = true)
        {
            // The first matching field wins. A field that has a DescriptionAttribute is matched
            // only by its description and never by its member name.
            foreach (FieldInfo field in type.GetFields())
            {
                var attribute =
                    (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute);
                if (attribute == null)
                {
                    if (field.Name == attributeName)
                    {
                        return field.GetValue(null);
                    }
                }
                else if (attribute.Description == attributeName)
                {
                    return field.GetValue(null);
                }
            }

            if (!useAttributeIfValueNotFound)
            {
                return null;
            }

            // When nothing matches, the input string itself is returned instead of an enum value,
            // so callers have to check the type of the result.
            return attributeName;
        }

        /// <summary>
        /// creates a dictionary from the given enumeration
        /// keys are the values in the enumeration, values are the descriptions of that value.
        /// </summary>
        /// <typeparam name="T">
        /// The enumeration type to iterate
        /// </typeparam>
        /// <param name="useDescriptionAsValue">
        /// if false, Name is used as value, otherwise description
        /// </param>
        /// <returns>
        /// <see cref="Dictionary{TKey,TValue}"/>
        /// </returns>
        public static Dictionary<int, string> ToDictionary<T>(bool useDescriptionAsValue = true)
        {
            var dict = new Dictionary<int, string>();
            Type type = typeof(T);
            // Static | Public returns only the declared members and skips the enum's instance
            // value field.
            foreach (FieldInfo item in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField))
            {
                // T must be an enum whose underlying type is int, because unboxing any other
                // underlying type throws InvalidCastException.
                var iValue = (int)item.GetValue(null);
                string value = Enum.GetName(type, iValue);
                if (useDescriptionAsValue)
                {
                    var descriptionAttribute = GetAttribute<DescriptionAttribute>(item);
                    value = descriptionAttribute != null ? descriptionAttribute.Description : value;
                }

                // Add throws ArgumentException if two members share the same number.
                dict.Add(iValue, value);
            }
            return dict;
        }

        /// <summary>
        /// Gets a dictionary of all values and descriptions for T
        /// </summary>
        /// <typeparam name="T">
        /// The enumeration type
        /// </typeparam>
        /// <param name="orderSelector">
        /// Order function, default null
        /// </param>
        /// <param name="filter">
        /// Filter function, default null
        /// </param>
        /// <returns>
        /// a dictionary with the correct description as Value and the enum value that represents as the Key
        /// </returns>
        public static Dictionary<T, string> ToValueDescriptionDictionary<T>(Func<T, int>
            orderSelector = null,
            Func<T, bool> filter = null)
            where T : struct, IConvertible, IComparable, IFormattable
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an Enumeration type");
            }

            IEnumerable<T> items = Enum.GetValues(typeof(T)).Cast<T>();
            if (orderSelector != null)
            {
                items = items.OrderBy(orderSelector);
            }

            if (filter != null)
            {
                items = items.Where(filter);
            }

            // Enum.GetValues includes aliased members, so two members with the same number make
            // ToDictionary throw unless the filter removes one of them. Dictionary does not
            // promise to keep insertion order, so orderSelector is not guaranteed to be reflected
            // when the result is enumerated.
            return items.ToDictionary(a => a, a => ((Enum)(object)a).GetDescription());
        }

        /// <summary>
        /// Gets a dictionary of all values and custom description (coming from getValue) for T
        /// </summary>
        /// <typeparam name="T">
        /// The enumeration type
        /// </typeparam>
        /// <typeparam name="TValue">
        /// value type,
        /// </typeparam>
        /// <param name="orderSelector">
        /// Order function, default null
        /// </param>
        /// <param name="filter">
        /// Filter function, default null
        /// </param>
        /// <param name="getValue">
        /// value selector function to create dictionary from available items
        /// </param>
        /// <returns>
        /// a dictionary with the correct custom value as Value and the enum value that represents as the Key
        /// </returns>
        public static Dictionary<T, TValue> ToValueCustomDictionary<T, TValue>(Func<T, TValue> getValue, Func<T, int> orderSelector = null, Func<T, bool> filter = null)
            where T : struct, IConvertible, IComparable, IFormattable
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an Enumeration type");
            }

            IEnumerable<T> items = Enum.GetValues(typeof(T)).Cast<T>();
            if (orderSelector != null)
            {
                items = items.OrderBy(orderSelector);
            }

            if (filter != null)
            {
                items = items.Where(filter);
            }

            // Aliased members make ToDictionary throw, just as in ToValueDescriptionDictionary.
            // getValue is called once per remaining item.
            return items.ToDictionary(a => a, getValue);
        }
        #endregion

        #region private

        /// <summary>
        /// Gets attribute from enum
        /// </summary>
        /// <typeparam name="TAttribute">
        /// attribute type
        /// </typeparam>
        /// <typeparam name="TAttributeValue">
        /// value of attribute type
        /// </typeparam>
        /// <param name="value">
        /// enum value
        /// </param>
        /// <param name="getAttribute">
        /// function to get value from attribute object
        /// </param>
        /// <param name="defaultValue">
        /// default value to return in case attribute is not found
        /// </param>
        /// <returns>
        /// initialized or default value for <see cref="TAttributeValue"/>
        /// </returns>
        private static TAttributeValue GetEnumerationAttribute<TAttribute, TAttributeValue>(Enum value, Func<TAttribute, TAttributeValue> getAttribute, TAttributeValue defaultValue)
            where TAttribute : Attribute
        {
            // ToString yields the member name. For an undefined number or a flag combination there
            // is no field of that name, GetField returns null, and the default is used.
            string enumValue = value.ToString();
            FieldInfo fieldInfo = value.GetType().GetField(enumValue);

            TAttribute attribute = null;
            if (fieldInfo != null)
            {
                attribute = GetAttribute<TAttribute>(fieldInfo);
            }
            
            if (attribute == null)
            {
                return defaultValue;
            }

            return getAttribute(attribute);
        }

        /// <summary>
        /// Gets an attribute for the given field
        /// </summary>
        /// <typeparam name="TAttribute">
        /// the type of attribute to get
        /// </typeparam>
        /// <param name="field">
        /// The field info variable
        /// </param>
        /// <returns>
        /// the <see cref="TAttribute"/> attribute of the field, or null if the <see cref="field"/> doesn't have an attribute of that type
        /// </returns>
        private static TAttribute GetAttribute<TAttribute>(FieldInfo field)
            where TAttribute : Attribute
        {
            // Inherited attributes are ignored. If several attributes are allowed, only the first
            // one returned is used.
            return (TAttribute)field.GetCustomAttributes(typeof(TAttribute), false).FirstOrDefault();
        }

        /// <summary>
        /// Create compilation units that can skip foreach items after the limit is reached summing up values provided by <see cref="getSummander"/>
        /// for each element theoretically reached by foreach item.
        /// </summary>
        /// <typeparam name="T">
        /// Type of item in list to skip by sum limit
        /// </typeparam>
        /// <param name="items">
        /// list of items to skip after sum limit has reached or not
        /// </param>
        /// <param name="getSummander">
        /// summander for element returning count of items that will be theoretically reached by foreach in item list <see cref="items"/>
        /// </param>
        /// <param name="sumLimit">
        /// Sum limit
        /// </param>
        /// <returns>
        /// Items list skipped items after sum of items theoretically reached by foreach cycle
        /// </returns>
        public static IEnumerable<T> SkipAfterLimit<T>(IEnumerable<T> items, Func<T, int> getSummander, uint sumLimit)
        {
            // Runs lazily, so getSummander is called during enumeration, and again on every new
            // enumeration.
            int sum = 0;
            foreach (var item in items)
            {
                var itemSummander = getSummander(item);
                sum = sum + itemSummander;
                // An item is skipped while the running total before it is still below sumLimit.
                // For example, summands 3, 4, 5 with limit 5 give prior totals 0, 3, 7, so only
                // the third item is yielded. The int and uint operands are both widened to long,
                // so a negative total compares as below the limit.
                var isLatestBeforeLimit = sum - itemSummander < sumLimit;
                if (!isLatestBeforeLimit)
                {
                    yield return item;
                }
            }
        }

        #endregion
        #endregion
    }
}
