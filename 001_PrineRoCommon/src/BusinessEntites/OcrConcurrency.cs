namespace PrineRo.Common.BusinessEntites
{
    /// <summary>
    /// Regular = 0 and Fast = 1 by position, so inserting a member before Fast changes the stored
    /// number of Fast.
    /// </summary>
    public enum OcrConcurrency
    {
        Regular,
        Fast,
    }
}
