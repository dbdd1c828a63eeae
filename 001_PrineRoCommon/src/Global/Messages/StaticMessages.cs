namespace PrineRo.Common.Global.Messages
{
    /// <summary>
    /// These are const, so assemblies that use them compile the text in and need rebuilding when it
    /// changes.
    /// </summary>
    public static class StaticMessages
    {
        public const string EnvironmentExpiredLicensePeriod = "The license period for the environment has expired";
        public const string EnvironmentAuthorizationRequired = "Authentication failed";
        public const string EnvironmentNotHaveAccess = "Your account does not have access to environment";
    }

}
