using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

using PrineRo.Common.Global.Web;

namespace PrineRo.Common.Abstractions.Factories
{
    /// <summary>
    /// Has two disposal paths, Dispose and DisposeAsync. IsDisposed reports which state the factory
    /// is in.
    /// </summary>
    public interface IWebInspectorFactory : IDisposable
    {
        IWebInspector New(BrowserAttributes attributes, CancellationToken token);
        
        bool UnregisterInspector(IWebInspector inspector);

        /// <summary>
        /// takeFirst defaults to true when several alive inspectors match the attributes.
        /// </summary>
        IWebInspector GetAliveInspector(BrowserAttributes attributes, bool takeFirst = true);

        ReadOnlyCollection<IWebInspector> Inspectors { get; }

        Task DisposeAsync();

        #region Information

        string SessionId { get; }

        string SessionInfo { get; }

        bool IsDisposed { get; }

        #endregion
    }
}
