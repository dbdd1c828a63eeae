using System;

namespace PrineRo.Models.Models.Web
{
    /// <summary>
    /// Represents web cookie.
    /// </summary>
    public class WebCookie
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get;  }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value { get;  }

        /// <summary>
        /// Gets the expiry date.
        /// </summary>
        public DateTime? Expiry { get; }

        /// <summary>
        /// Gets the domain.
        /// </summary>
        public string Domain { get;  }

        /// <summary>
        /// Gets the path.
        /// </summary>
        public string Path { get;  }

        /// <summary>
        /// All values are stored as passed, with no validation. Expiry is null when the cookie has
        /// no expiry date; Domain and Path may also be null.
        /// </summary>
        public WebCookie(string name, string value, DateTime? expiry, string domain, string path)
        {
            Name = name;
            Value = value;
            Expiry = expiry;
            Domain = domain;
            Path = path;
        }
    }
}
