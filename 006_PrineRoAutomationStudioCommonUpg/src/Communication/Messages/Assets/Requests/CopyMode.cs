namespace PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests
{
    /// <summary>
    /// How a flow tree item is copied: Reference walks into flowcharts and custom blocks, Copy
    /// copies them as single leaves.
    /// </summary>
    public enum CopyMode
    {
        Reference,
        Copy,
        DeepCopyWithoutChildren
    }
}
