namespace PrineRo.Common.Global.Web
{
    /// <summary>
    /// NoFilter means every text passes; the other members describe how text is compared.
    /// </summary>
    public enum WebTextFilterEnum
    {
        NoFilter,
        StartsWith,
        EndsWith,
        Contains,
        Equals
    }
}
