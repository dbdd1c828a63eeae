using System;
using System.Collections.Generic;
using PrineRo.Common.BusinessEntites;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Mirrored screen. Update applies moved regions and changed pixel regions together, and
    /// subscribers learn of changes through Updated and Initialized.
    /// </summary>
    public interface IEnvironmentScreen
    {
        byte[][] Pixels { get; }

        void Update(IEnumerable<MovedRegion> moved, IEnumerable<PixelRegion> rectangles);

        void SetCursor(IEnvironmentCursorInfo cursor);

        void UpdateCursorPosition(int x, int y);

        void Initialize(Resolution resolution, DPI dpi);

        void ClearScreen(Resolution resolution, DPI dpi);

        void ScreenSwitched(int activeScreen);

        event EventHandler<ScreenUpdatedEventArgs> Updated;

        event EventHandler Initialized;
    }
}
