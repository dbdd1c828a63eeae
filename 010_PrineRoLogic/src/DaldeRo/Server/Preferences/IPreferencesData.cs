namespace PrineRo.Logic.DaldeRo.Server.Preferences
{
    /// <summary>
    /// Settings contract read and written by the server.
    /// </summary>
    public interface IPreferencesData
    {
        /// <summary>
        /// Time limit for browser-control actions; units not fixed here.
        /// </summary>
        int BrowserManagerActionTimeOut { get; set; }
    }
}
