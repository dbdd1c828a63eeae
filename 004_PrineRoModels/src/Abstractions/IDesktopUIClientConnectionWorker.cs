using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Connection.Messages.Response.DesktopUI;
using PrineRo.Common.Connection.Messages.Response.DesktopUI.WIndow;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Desktop;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Common.Interaction;
using PrineRo.Models.Abstractions;
using PrineRo.Models.BusinessModels.Execution;
using PrineRo.Models.Dictionaries.Library;
using PrineRo.Models.Models.DesktopUI;
using PrineRo.Models.Models.DesktopUI.Expressions.Window;
using PrineRo.Models.Models.Web;
using Newtonsoft.Json;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Desktop UI worker on a client connection; it also receives the responses that arrive over
    /// that connection.
    /// </summary>
    public interface IDesktopUIClientConnectionWorker : IDesktopElementWorker
    {
        /// <summary>
        /// Takes an untyped response message, so the implementation has to work out its type at
        /// runtime.
        /// </summary>
        void ProcessResponse(object responseMessage);
    }
}
