using System.Diagnostics.CodeAnalysis;
using PrineRo.Common.Components;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// The Speed values do not follow the declaration order or the names in a simple way: Fast =
    /// 10, AsHuman = 75, Medium = 100, Slow = 150, VerySlow = 300. Compare by the Speed value, not
    /// by the enum value.
    /// </summary>
    public enum TypingTextSpeed
    {
        [Speed( 75 )]
        AsHuman,
        [Speed( 150 )]
        Slow,
        [Speed( 100 )]
        Medium,
        [Speed( 10 )]
        Fast,
        [Speed( 300 )]
        VerySlow
    }
}
