namespace PrineRo.Entities.Environments
{
    /// <summary>
    /// Adds no fields to WebEnvironmentInfo; the type alone marks this kind.
    /// </summary>
    public class EnvironmentBrowserStack : WebEnvironmentInfo
    {
    }
}
