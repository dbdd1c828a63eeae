namespace PrineRo.Common.Abstractions
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Settable snapshot of element data. Point and Size here are System.Windows types with double
    /// coordinates.
    /// </summary>
    public interface IWebElementInfo : IWebElementShortInfo
    {
        /// <summary>
        ///  A tag defines the type of HTML element.
        /// </summary>
        string TagName { get; set; }

        /// <summary>
        ///  A text that the web driver find.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        ///  A index that the web driver find.
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Styling Attribute.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        ///  A collection of attributes and their value that the web driver find.
        /// </summary>
        Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// A collection of CSS properties and their value that the web driver find.
        /// </summary>
        Dictionary<string, string> CSS { get; set; }

        /// <summary>
        /// A <see cref="Point"/> describes the horizontal(x) and the vertical(y) coordinate of a element point
        /// </summary>
        Point Position { get; set; }

        /// <summary>
        /// A <see cref="Point"/> describes the horizontal(x) and the vertical(y) coordinate of a element point on browser.
        /// </summary>
        Point PositionOnBrowser { get; set; }

        /// <summary>
        /// A <see cref="Size"/> describes the width and the height of a element.
        /// </summary>
        Size Size { get; set; }

        /// <summary>
        /// Visibility and clickability are stored separately, so a visible element may still not be
        /// clickable.
        /// </summary>
        bool IsVisible { get; set; }

        bool IsClickable { get; set; }
    }
}
