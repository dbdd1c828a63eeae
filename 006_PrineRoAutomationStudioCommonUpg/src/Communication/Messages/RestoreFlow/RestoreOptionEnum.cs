namespace PrineRo.AutomationStudio.Common.Communication.Messages.RestoreFlow
{
    /// <summary>
    /// How a revision of a flow is brought back: as a full copy beside the current flow, over it,
    /// or only for the assets that no longer exist.
    /// </summary>
    public enum RestoreOptionEnum
    {
        FULL_COPY,
        FULL_RESTORE,
        PARTIAL
    }
}
