using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// Defines an element Id for serialization
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class IdAttribute : Attribute
    {
        public static readonly IdAttribute Default = new IdAttribute();


        /// <summary>
        /// -1 is the default Id. Equals compares only Id, so any instance with Id -1 counts as
        /// default.
        /// </summary>
        public IdAttribute() : this(-1)
        {
            // Empty.
        }

        public IdAttribute(int Id)
        {
            this.IdValue = Id;
        }

        public int Id => this.IdValue;

        private int IdValue { get; set; }

        public override bool IsDefaultAttribute()
        {
            return this.Equals(Default);
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            IdAttribute attrib = obj as IdAttribute;
            return attrib != null && attrib.Id == this.Id;
        }

        /// <summary>
        /// Uses the same Id as Equals, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }      
    }
}
