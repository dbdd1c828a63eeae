using Newtonsoft.Json;

namespace PrineRo.Models.Models.Web.Platform
{
    /// <summary>
    /// Represents Selenium grid version.
    /// </summary>
    public sealed class SeleniumGridVersion
    {
        private string name;
        private string number;

        public string Name
        {
            get { return name;}
            set { name = value; }
        }

        public string Number
        {
            get { return number;}
            set { number = value; }
        }

        /// <summary>
        /// For example, ("Grid", "3") gives "Grid 3", (null, "3") gives "3", ("Grid", null) gives
        /// "Grid", and (null, null) gives "".
        /// </summary>
        [JsonIgnore]
        public string Description => string.IsNullOrWhiteSpace(Name) 
            ? Number ?? ""
            : (string.IsNullOrWhiteSpace(Number) ? Name : $"{Name} {Number}");

        public SeleniumGridVersion()
        {
        }

        public SeleniumGridVersion(string number)
        {
            Number = number;
        }

        #region Equels
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            var version = obj as SeleniumGridVersion;
            if (version == null)
                return false;

            // Ordinal and case-sensitive. Two null names or two null numbers count as equal.
            return string.Equals(name, version.name) && string.Equals(number, version.number);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same fields as Equals. Both are settable, so an instance must not
                // change while it is a key in a hashed collection.
                return ((name?.GetHashCode() ?? 0) * 397) ^ (number?.GetHashCode() ?? 0);
            }
        }
        #endregion
    }
}
