using System;
using System.Collections.Generic;
using System.Threading;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Abstractions.WebUI;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Desktop;
using PrineRo.Common.Global.MobileWeb.AppiumCapabilities;
using PrineRo.Common.Global.MobileWeb.XCUITest;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Common.Parameters;
using PrineRo.Common.Values;
using PrineRo.Models.BusinessModels.Execution;
using PrineRo.Models.Models.DesktopUI;
using PrineRo.Models.Models.DesktopUI.Expressions.Window;
using PrineRo.Models.Models.Web;
using Newtonsoft.Json;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Operations on desktop UI elements and windows, each addressed by a Guid rather than by a
    /// live element reference.
    /// </summary>
    public interface IDesktopElementWorker
    {

        /// <summary>
        /// Runs a pattern method with no result; the bool reports success, and args are passed
        /// through as given.
        /// </summary>
        bool ExecuteMethod(Guid elementId, DesktopElementPatternMethod executableMethod, params object[] args);
        /// <summary>
        /// Like ExecuteMethod but returns the function's value, as an untyped object.
        /// </summary>
        object ExecuteFunc(Guid elementId, DesktopElementPatternMethod executableFunc, params object[] args);
        void ScrollToElement(Guid elementId);
        IEnumerable<IDesktopElementShortInfo> FindElements(IEnumerable<Guid> sourceWebElementIds, IDesktopElementFindCondition elementFindCondition, bool getVirtualized, CancellationToken token);
        /// <summary>
        /// supportedMethods lists the pattern methods the found elements are checked against.
        /// </summary>
        FindElementsByPatternResult FindElementsByPatterns(Guid sourceElementId, IDesktopElementFindCondition elementFindCondition, CancellationToken token, List<DesktopElementPatternMethod> supportedMethods);
        FindElementsByPatternResult FindGetSelectionElements(Guid sourceElementId, IDesktopElementFindCondition elementFindCondition, CancellationToken token);
        /// <summary>
        /// Two timeouts: awaitTimeout is the quiet period with no changes, totalTimeout caps the
        /// whole wait; waiting for no changes only happens when awaitNoChanges is true.
        /// </summary>
        GetRootElementsWaitNoChangesResult GetRootElementsWithAwaitNoChanges(IEnumerable<GetRootElementItemRequest> items, bool awaitNoChanges, double awaitTimeout, double totalTimeout, CancellationToken token);
        List<DesktopElementTextInfo> FindElementText(Guid sourceElementId, IDesktopElementFindCondition elementFindCondition, SearchUITextPatternEnum searchUITextPattern, CancellationToken token);
        IDesktopElementInfo RefreshElementInfo(Guid elementId);
        /// <summary>
        /// Returns an int process id, which TryGetProcessMainWindow can take.
        /// </summary>
        int StartProcess(string command, string workingFolder, string arguments = null);
        List<IntPtr> GetAppFrameworkHostHandles();
        List<IntPtr> GetExplorerWindowsHandles();
        IDesktopElementInfo GetElementByHandle(IntPtr handle);
        /// <summary>
        /// The "Try" prefix suggests a null result when no main window is found.
        /// </summary>
        IDesktopElementInfo TryGetProcessMainWindow(int processId);
        IDesktopElementInfo TryGetMainWindowByFileName(string fileName);
        IDesktopElementInfo SetDefaultWindow(Guid defaultElementId);
        IDesktopElementInfo GetDefaultWindow(Guid sourceId);
        IDesktopElementInfo GetActiveWindow();
        IEnumerable<IDesktopElementInfo> FindWindowsByCondition(FindWindowCondition condition);
        /// <summary>
        /// Same pairing as GetRootElementsWithAwaitNoChanges: a quiet period, then an overall cap.
        /// </summary>
        IDesktopElementInfo GetActiveWindow(double noChangesTimeout, double maxTimeOut);
        bool UpdateWindow(Guid windowId, Dictionaries.Library.UpdateDesktopUIWindowMethod method);
        void CloseWindow(Guid windowId, Dictionaries.Library.CloseDesktopUIWindowMethod method, double closeTimeout);
        UIWindowProperties GetWindowProperties(Guid windowId);
        void DragDropElements(Guid fromWindowId, Guid toWindowId, Guid fromElementId, Guid toElementId);
    }

}
