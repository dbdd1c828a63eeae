namespace PrineRo.Entities.Licensing
{
    /// <summary>
    /// Whether a licence key is bounded by time or by count.
    /// </summary>
    public enum LicenseKeyType
    {
        TimeSpan,
        Count
    }
}
