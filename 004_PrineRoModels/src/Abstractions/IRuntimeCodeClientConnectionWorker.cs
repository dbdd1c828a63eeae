using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Preferences;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Models.Abstractions;
using PrineRo.Models.Models.Code;
using PrineRo.Models.Models.Web;
using Newtonsoft.Json;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Code worker on a client connection; responses from the connection are handed to
    /// ProcessResponse.
    /// </summary>
    public interface IRuntimeCodeClientConnectionWorker : IRuntimeCodeWorker
    {
        void ProcessResponse(object responseMessage);
    }
}
