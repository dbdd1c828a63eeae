using System.Drawing;
using System.Threading;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Models.BusinessModels;

namespace PrineRo.Models.Actions
{
    /// <summary>
    /// Thin wrappers over the connection on the run state; the public overloads take WPF points and
    /// forward to private System.Drawing overloads via ToPoint.
    /// </summary>
    public static class MouseActions
    {
        /// <summary>
        /// Converts WPF points to drawing points, then forwards; the display point is passed
        /// alongside the target point unchanged.
        /// </summary>
        public static void Move(AutomationRunItemStateBM state, System.Windows.Point position, System.Windows.Point positionOnDispaly, MouseSpeed mouseSpeed,
            CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.Relative)
            =>
            Move(state, position.ToPoint(), positionOnDispaly.ToPoint(), mouseSpeed, coordinatesType);

        public static void MoveAndClick(AutomationRunItemStateBM state, MouseButton button, System.Windows.Point position, System.Windows.Point positionOnDispaly,
            bool doubleClick = false, MouseSpeed mouseSpeed = MouseSpeed.Normal, CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.Relative)
            =>
            MoveAndClick(state, button, position.ToPoint(), positionOnDispaly.ToPoint(), doubleClick, mouseSpeed, coordinatesType);

        public static void Click(AutomationRunItemStateBM state, MouseButton button, System.Windows.Point position, System.Windows.Point positionOnDispaly,
            bool doubleClick = false, CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.Relative)
            =>
            Click(state, button, position.ToPoint(), positionOnDispaly.ToPoint(), doubleClick, coordinatesType);

        public static void MoveAndDrag(AutomationRunItemStateBM state, System.Windows.Point from, System.Windows.Point to,
            System.Windows.Point fromOnDisplay, System.Windows.Point toOnDisplay, MouseButton button = MouseButton.Left, MouseSpeed mouseSpeed = MouseSpeed.Normal,
            CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.Relative)
            =>
            MoveAndDrag(state, from.ToPoint(), to.ToPoint(), fromOnDisplay.ToPoint(),
                toOnDisplay.ToPoint(), button, mouseSpeed, coordinatesType);

        /// <summary>
        /// Scrolls at the given position, or at the current mouse position when either point is
        /// missing.
        /// </summary>
        public static void Scroll(AutomationRunItemStateBM state, bool scrollUp, int amount = 1,
            System.Windows.Point? position = null, System.Windows.Point? positionOnDisplay = null,
            double delay = 0, MouseSpeed mouseSpeed = MouseSpeed.Normal,
            CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.Relative)
        {
            int positionX;
            int positionY;
            int positionOnDisplayX;
            int positionOnDisplayY;

            // Both points must be supplied; if only one is given, the current mouse position is
            // used for both.
            if (position != null && positionOnDisplay != null)
            {
                // The casts truncate toward zero, so 10.9 becomes 10 and -0.5 becomes 0.
                positionX = (int)position.Value.X;
                positionY = (int)position.Value.Y;
                positionOnDisplayX = (int)positionOnDisplay.Value.X;
                positionOnDisplayY = (int)positionOnDisplay.Value.Y;
            }
            else
            {
                var pos = state.Connection.MousePosition;
                positionX = pos.X;
                positionY = pos.Y;
                // Without an explicit display point, the current mouse position serves as both
                // target and display coordinates.
                positionOnDisplayX = pos.X;
                positionOnDisplayY = pos.Y;
            }
            // No cancellation token is passed, so this scroll cannot be cancelled from here.
            state.Connection.Scroll(positionX, positionY, positionOnDisplayX, positionOnDisplayY, scrollUp, amount, delay, mouseSpeed, coordinatesType, default(CancellationToken));
        }

        #region private methods

        /// <summary>
        /// Order matters: move, press, move with the button held, then release; releasing before
        /// the second move would turn the drag into a click plus a move.
        /// </summary>
        private static void MoveAndDrag(AutomationRunItemStateBM state, Point from, Point to,
            Point fromOnDisplay, Point toOnDisplay, MouseButton button, MouseSpeed mouseSpeed, CoordinatesTypeEnum coordinatesType)
        {
            Move(state, from, fromOnDisplay, mouseSpeed, coordinatesType);
            SendPointer(state, from, button, true, coordinatesType);
            // Passing the button makes the connection move with it held down.
            Move(state, to, toOnDisplay, mouseSpeed, coordinatesType, button);
            SendPointer(state, to, button, false, coordinatesType);
        }

        private static void SendPointer(AutomationRunItemStateBM state, Point position, MouseButton button, bool isPressed, CoordinatesTypeEnum coordinatesType)
        {
            if (isPressed)
                state.Connection.Press(position.X, position.Y, button, coordinatesType);
            else
                state.Connection.Release(position.X, position.Y, button, coordinatesType);
        }

        private static void MoveAndClick(AutomationRunItemStateBM state, MouseButton button, Point position, Point positionOnDisplay,
            bool doubleClick, MouseSpeed mouseSpeed, CoordinatesTypeEnum coordinatesType)
        {
            Move(state, position, positionOnDisplay, mouseSpeed, coordinatesType);
            Click(state, button, position, positionOnDisplay, doubleClick, coordinatesType);
        }

        /// <summary>
        /// Button is null for a plain move, or the held button during a drag.
        /// </summary>
        private static void Move(AutomationRunItemStateBM state, Point position, Point positionOnDisplay, MouseSpeed mouseSpeed, CoordinatesTypeEnum coordinatesType, MouseButton? button = null)
        {
            state.Connection.MoveMouse(position.X, position.Y, positionOnDisplay.X, positionOnDisplay.Y, button, mouseSpeed, coordinatesType);
        }

        private static void Click(AutomationRunItemStateBM state, MouseButton button, Point position, Point positionOnDisplay,
            bool doubleClick, CoordinatesTypeEnum coordinatesType)
        {
            // Click count is 2 for a double click and 1 otherwise.
            state.Connection.Click(position.X, position.Y, positionOnDisplay.X, positionOnDisplay.Y, button, doubleClick ? 2 : 1, coordinatesType, default(CancellationToken));
        }

        #endregion
    }
}
