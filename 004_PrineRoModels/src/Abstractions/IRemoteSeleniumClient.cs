using System.Threading.Tasks;
using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global.Web;
using PrineRo.Models.Models.Web;
using PrineRo.Models.Models.Web.Platform.Base;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// A remote browser session, identified by SessionId.
    /// </summary>
    public interface IRemoteSeleniumClient
	{
        string SessionId { get; }
		/// <summary>
		/// Writes the session's video to filePath once the returned task completes.
		/// </summary>
		Task GetAndSaveVideo(string filePath);
	}
}
