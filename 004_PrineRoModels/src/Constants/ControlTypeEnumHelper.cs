namespace PrineRo.Models.Constants
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using PrineRo.Common.Constants;
    using PrineRo.Common.Helpers;

    using ControlType = System.Windows.Automation.ControlType;

    /// <summary>
    /// UI Autmation ControlType Support
    /// See https://msdn.microsoft.com/en-us/library/windows/desktop/ee671199(v=vs.85).aspx
    /// </summary>
    public static class ControlTypeEnumHelper
    {
        #region Static Fields

        private static readonly IReadOnlyDictionary<int, ControlTypeEnum> collection;
        private static readonly IReadOnlyDictionary<ControlTypeEnum, string> localizedControlTypes;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Enum ids must be unique, because a duplicate makes ToDictionary throw and the type fails
        /// to initialize, breaking every member.
        /// </summary>
        static ControlTypeEnumHelper()
        {
            collection = EnumerationHelper.GetAllValues<ControlTypeEnum>().ToDictionary(c => EnumerationHelper.GetId(c), c => c);
            // Built from collection, so it must stay after the line above, and localized names are
            // read only once, here.
            localizedControlTypes = collection.ToDictionary(c => c.Value, c => ControlType.LookupById(c.Key).LocalizedControlType);
        }

        #endregion

        #region Public Methods and Operators

        public static ControlTypeEnum Convert(int controlTypeId)
        {
            // Throws KeyNotFoundException for an id that has no enumeration member.
            return collection[controlTypeId];
        }

        public static ControlType Convert(this ControlTypeEnum type)
        {
            return ControlType.LookupById(EnumerationHelper.GetId(type));
        }

        public static string LocalizedControlType(this ControlTypeEnum type)
        {
            return localizedControlTypes[type];
        }

        /// <summary>
        /// Returns the enum member name for a ControlType or a boxed int id, null for null, and
        /// otherwise the value's own ToString.
        /// </summary>
        public static string Convert(object value)
        {
            var controlType = value as ControlType;
            if (controlType != null)
            {
                return Convert(controlType.Id).ToString();
            }

            var controlTypeId = value as int?;
            if (controlTypeId != null)
            {
                return Convert(controlTypeId.Value).ToString();
            }

            return value == null ? null : value.ToString();
        }

        public static ControlTypeEnum ConvertToEnum(this ControlType controlType)
        {
            // A null control type gives 0 instead of throwing.
            return controlType == null ? 0 : Convert(controlType.Id);
        }

        #endregion
    }
}
