namespace PrineRo.Logic.DaldeRo.Shared
{
    public enum MessageCode
    {
        OcrAbbyyErrorOccurred,
        OcrAbbyyMissingEngine,
        OcrAbbyyNotLicensed,
        OcrFindResult,
        OcrGetNumberResult,
        OcrGetTextResult
    }
}
