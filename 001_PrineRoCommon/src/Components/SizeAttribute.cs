using System;
using System.Drawing;

namespace PrineRo.Common.Components
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SizeAttribute : Attribute
    {
        /// <summary>
        /// Default is 0×0. IsDefaultAttribute holds for any instance whose width and height are
        /// both zero, because Equals compares only the Size value.
        /// </summary>
        public static readonly SizeAttribute Default = new SizeAttribute();

        #region Constructors
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public SizeAttribute() : this(0, 0)
        {
            // Empty.
        }
        /// <summary>
        /// Constructor with two parameters.
        /// </summary>
        public SizeAttribute(int width, int height) : this(new Size(width, height))
        {
            // Empty.
        }
        /// <summary>
        /// Constructor with a <see cref="System.Drawing.Size" /> value
        /// </summary>
        /// <param name="size">A <see cref="System.Drawing.Size" /> value.</param>
        public SizeAttribute(Size size)
        {
            this.SizeValue = size;
        }
        #endregion // Constructors


        #region Vars
        /// <summary>
        /// Gets a <see cref="System.Drawing.Size" /> value.
        /// </summary>
        public Size Size
        {
            get { return this.SizeValue; }
        }

        private Size SizeValue { get; set; }
        #endregion // Vars

        #region Methods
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

            SizeAttribute attrib = obj as SizeAttribute;
            // Size is a struct, so == compares width and height, not references.
            return attrib != null && attrib.Size == this.Size;
        }

        public override int GetHashCode()
        {
            // Hash comes from Size, matching Equals, so equal sizes hash alike.
            return this.Size.GetHashCode();
        }        
        #endregion // Methods
    }
}
