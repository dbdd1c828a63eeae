namespace PrineRo.Common.Global
{ 
    /// <summary>
    /// Values are implicit, so their order matters if they are stored as numbers.
    /// </summary>
    public enum AppType
    {
        Studio,
        Controller,
        Agent
    }
}
