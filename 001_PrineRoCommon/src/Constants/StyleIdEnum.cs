namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Values sit in the 70000 block: Custom = 70000, then Heading1 to Heading9 = 70001 to 70009.
    /// That lets a heading level be computed as value - 70000, for example Heading3 - 70000 = 3.
    /// </summary>
    public enum StyleIdEnum
    {
        Custom = 70000,
        Heading1 = 70001,
        Heading2 = 70002,
        Heading3 = 70003,
        Heading4 = 70004,
        Heading5 = 70005,
        Heading6 = 70006,
        Heading7 = 70007,
        Heading8 = 70008,
        Heading9 = 70009,
        Title = 70010,
        Subtitle = 70011,
        Normal = 70012,
        Emphasis = 70013,
        Quote = 70014
    }
}
