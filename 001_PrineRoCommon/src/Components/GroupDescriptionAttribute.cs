using System;

namespace PrineRo.Common.Components
{
    public class GroupDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Description is read-only after construction. No equality override exists, so Attribute's
        /// default applies.
        /// </summary>
        public GroupDescriptionAttribute(string description)
        {
            this.Description = description;
        }

        public string Description { get; }
    }
}
