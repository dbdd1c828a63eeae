namespace PrineRo.Common.Global
{ 
    /// <summary>
    /// Codes sit in the unassigned 4xx range so they cannot be confused with standard HTTP
    /// statuses.
    /// </summary>
    public enum AppHttpStatusCode
    {
        AppError = 444, 
        ActivationExpired = 445,
        NoDiskSpace = 446,
        AssetsCannotBeLoaded = 447,
        CacheOperationTimeout = 448
    }

}
