namespace PrineRo.Common.BusinessEntites
{
    /// <summary>
    /// Fast = 0 and Full = 2, so 1 is not a defined value; casting an int of 1 gives an unnamed
    /// member, which Enum.IsDefined reports as false.
    /// </summary>
    public enum OcrRunMode
    {
        Fast,
        Full = 2,
    }
}
