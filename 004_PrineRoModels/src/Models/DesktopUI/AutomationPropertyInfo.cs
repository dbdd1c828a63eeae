using PrineRo.Models.Constants;
using System;
using System.Linq;

namespace PrineRo.Models.Models.DesktopUI
{
    /// <summary>
    /// Every field is assigned in the constructor, as a struct constructor requires.
    /// </summary>
    public struct AutomationPropertyInfo
    {
        public int Id;
        public AutomationTypeEnum Type;
        public string ShortName;
        public AutomationPatternEnum Pattern;
        public bool IsSupportedCurrentSystem;
        public bool IsFavorite;

        public AutomationPropertyInfo(int id, AutomationTypeEnum propertyType, string programmaticName, AutomationPatternEnum pattern, bool isFavorite, bool isSupportedCurrentSystem)
        {
            IsFavorite = isFavorite;
            Id = id;
            Type = propertyType;
            ShortName = GetShortName(programmaticName);
            Pattern = pattern;
            IsSupportedCurrentSystem = isSupportedCurrentSystem;
        }

        /// <summary>
        /// Takes the text after the last dot and drops its last eight characters, the length of
        /// "Property". For example, "X.NameProperty" becomes "Name". The suffix is not checked, and
        /// a null name or a last segment shorter than eight characters throws.
        /// </summary>
        private static string GetShortName(string programmaticName)
        {
            string shortName = programmaticName.Split('.').LastOrDefault();
            shortName = shortName?.Substring(0, shortName.Length - "Property".Length);

            return shortName;
        }
    }
}
