namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// How an environment is reached.
    /// </summary>
    public enum EnvironmentConnectionType
    {
        Agent = 1,
        Selenium = 2,
        SauceLabs = 3,
        BrowserStack = 4,
        Gridlastic = 5
    }
}
