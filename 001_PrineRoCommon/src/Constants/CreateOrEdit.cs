namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Create = 0, so an unset value means Create.
    /// </summary>
    public enum CreateOrEdit
    {
        Create,
        Edit
    }
}
