using System.ComponentModel;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Each value carries a Description attribute, so renaming a member does not change the text
    /// shown for it.
    /// </summary>
    public enum WindowInteractionStateEnum
    {
        [Description("Running")]
        Running,
        [Description("Closing")]
        Closing,
        [Description("Ready for user interaction")]
        ReadyForUserInteraction,
        [Description("Blocked by modal Window")]
        BlockedByModalWindow,
        [Description("Not responding")]
        NotResponding,
    }

    /// <summary>
    /// Members have no explicit values, so reordering them changes their underlying numbers.
    /// </summary>
    public enum WindowVisualStateEnum
    {
        [Description("Normal")]
        Normal,
        [Description("Maximized")]
        Maximized,
        [Description("Minimized")]
        Minimized,
    }
}
