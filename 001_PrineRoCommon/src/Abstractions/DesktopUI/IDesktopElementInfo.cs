using System.Collections.Generic;
using System.Windows;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Abstractions.UIElements;
using PrineRo.Common.Constants;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// Rect, Point and Size here are System.Windows types with double coordinates.
    /// </summary>
    public interface IDesktopElementInfo : IDesktopElementShortInfo, IUIElement
    {
        /// <summary>
        /// The window rectangle <see cref="Rect"/>
        /// </summary>
        Rect Rect { get; set; }

        /// <summary>
        /// The window name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The window ProcessId
        /// </summary>
        int ProcessId { get; set; }
        
        /// <summary>
        /// The control type is held both as an enum and as a name. Set both together so they agree.
        /// </summary>
        ControlTypeEnum ControlTypeEnum { get; set; }

        string ControlTypeName { get; set; }

        string ViewName { get; set; }

        /// <summary>
        /// The window Name, Class Name and Class Number
        /// </summary>
        string GetTitle();

        /// <summary>
        /// The window center point in format <see cref="Point"/>
        /// </summary>
        Point GetCenterPoint();

        IDesktopElementFindCondition FindCondition { get; set; }

        Dictionary<int, object> CachedProperties { get; set; }

        /// <summary>
        /// LocationOnDisplay goes with Display, an int index of the display. Location is stored
        /// separately.
        /// </summary>
        Point LocationOnDisplay { get; set; }

        Point Location { get; set; }

        int Display { get; set; }

        /// <summary>
        /// ClickPoint is separate from GetCenterPoint, so a click need not land at the centre.
        /// </summary>
        Point ClickPoint { get; set; }

        Size InspectedSize { get; set; }
    }
}
