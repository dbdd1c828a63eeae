namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using System.Windows.Automation;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Choices for a dock position. Keys match the member names of the UI Automation DockPosition
    /// enum, and each value wraps that member.
    /// </summary>
    public class DockPositionDictionary
    {
        public const string Top = "Top";

        public const string Left = "Left";

        public const string Bottom = "Bottom";

        public const string Right = "Right";

        public const string Fill = "Fill";

        public const string None = "None";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { Top, new LEnum<DockPosition>(DockPosition.Top)},
                { Left, new LEnum<DockPosition>(DockPosition.Left)},
                { Bottom, new LEnum<DockPosition>(DockPosition.Bottom)},
                { Right, new LEnum<DockPosition>(DockPosition.Right)},
                { Fill, new LEnum<DockPosition>(DockPosition.Fill)},
                { None, new LEnum<DockPosition>(DockPosition.None)}
            });
    }
}
