namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// One worker that joins the browser and element contracts with their client counterparts.
    /// </summary>
    public interface IWebClientConnectionWorker
        : IWebBrowserClientConnectionWorker,
        IWebBrowserConnectionWorker,
        IWebElementClientConnectionWorker,
        IWebElementConnectionWorker
    {
        /// <summary>
        /// Takes a response message as an untyped object.
        /// </summary>
        void ProcessResponse(object responseMessage);
    }

}
