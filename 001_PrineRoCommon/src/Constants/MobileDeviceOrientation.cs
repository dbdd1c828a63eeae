using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Description holds the lowercase text form of each orientation.
    /// </summary>
    public enum MobileDeviceOrientation
    {
        [Description("portrait")]
        Portrait,
        [Description("landscape")]
        Landscape,
    }
}
