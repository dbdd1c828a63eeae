using System;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// Speed value of an enum member; the larger, the slower.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SpeedAttribute : Attribute
    {
        public SpeedAttribute(int speed)
        {
            this.Speed = speed;
        }

        public int Speed { get; }
    }
}
