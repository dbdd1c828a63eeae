namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Values sit in the 60000 block with Unknown as 60000; add new members as 60009 and up to keep
    /// the range contiguous.
    /// </summary>
    public enum AnnotationTypeEnum
    {
        Unknown = 60000,
        SpellingError = 60001,
        GrammarError = 60002,
        Comment = 60003,
        FormulaError = 60004,
        TrackChanges = 60005,
        Header = 60006,
        Footer = 60007,
        Highlighted = 60008
    }
}
