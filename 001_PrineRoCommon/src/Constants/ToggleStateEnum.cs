namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Off = 0, On = 1, Indeterminate = 2; the order matches UIA ToggleState.
    /// </summary>
    public enum ToggleStateEnum
    {
        Off,
        On,
        Indeterminate
    }
}
