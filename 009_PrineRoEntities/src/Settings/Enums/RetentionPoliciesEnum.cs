namespace PrineRo.Entities.Settings.Enums
{
    /// <summary>
    /// How results are retained; stored values start at 1.
    /// </summary>
    public enum RetentionPoliciesEnum
    {
        NumberOfRuns = 1
    }
}
