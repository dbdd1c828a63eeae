namespace PrineRo.Common.BusinessEntites
{
    /// <summary>
    /// Default = 0 and ABBYY = 1 by position; append new engines at the end to keep stored values
    /// stable.
    /// </summary>
    public enum OcrEngine
    {
        Default,
        ABBYY,
        NewEngine,
        NotSet = Default,

    }
}
