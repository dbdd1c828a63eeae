namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Off = 0 is the default. The order follows UIA LiveSetting.
    /// </summary>
    public enum LiveSettingEnum
    {
        Off,
        Polite,
        Assertive
    }
}
