using PrineRo.Common.Global.Web;
using PrineRo.Models.Models.Web;
using PrineRo.Models.Models.Web.Platform.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Models.Libraries.Configurations;
using PrineRo.Common.Parameters;
using PrineRo.Models.BusinessModels.Inner;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.Web.Actions.RequestModels;
using PrineRo.Common.Global;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Connection.Messages.Request;
using PrineRo.Common.Global.Desktop;
using PrineRo.Common.Global.Preferences;
using PrineRo.Common.Helpers;
using PrineRo.Models.BusinessModels.Environments;
using PrineRo.Models.Dictionaries.Actions;
using PrineRo.Models.Models.Web.Actions.ResponseModels;
using SeleniumExtras;
using OpenQA.Selenium.Remote;
using PrineRo.Models.Actions.Connections.Web;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// One connection to a test machine: screen capture, input, terminal, files, HTTP, database,
    /// plus sub-workers for web, workbook, desktop UI and code.
    /// </summary>
    public interface IEnvironmentConnection
    {


        IEnvironmentScreenWithoutCursor ScreenWithoutCursor { get; }
        IEnvironmentScreenWithCursor ScreenWithCursor { get; }
        IEnvironmentScreenForVideoRecording ScreenForVideoRecording { get; }

        Point MousePosition { get; }

        /// <summary>
        /// ResolutionSet, Connected and FirstFrameReceived are tasks that complete as the
        /// connection comes up, so callers can await each stage.
        /// </summary>
        void InitializeConnection(CancellationToken token);
        System.Threading.Tasks.Task<Resolution> ResolutionSet { get; }
        Task<bool> Connected { get; }
        Task<bool> FirstFrameReceived { get; }

        Task<bool> ProcessUiProcesses(Constants.ProcessesAction action, int timeOut);

        ManualResetEventSlim Finished { get; }
        /// <summary>
        /// Failures arrive through a callback with a string message, not as an exception.
        /// </summary>
        void SubscribeOnConnectionFailed(System.Action<string> callback);
        event System.Action<string> TerminalAnswerAction;
        event System.Action<int> TerminalExitCodeAction;
        /// <summary>
        /// With the default isSynchronous = true the call waits for typing to finish.
        /// </summary>
        void TypeText(string text, TypingTextSpeed speed = TypingTextSpeed.Pickle, bool typeAsKeys = false,
            CancellationToken token = default, bool isSynchronous = true);

        /// <summary>
        /// Returns false instead of throwing when the clipboard cannot be read.
        /// </summary>
        bool TryGetClipboard(out string text, CancellationToken token = default);
        bool TrySetClipboard(string text, CancellationToken token = default);
        /// <summary>
        /// onDisplayX/onDisplayY come alongside x/y; coordinatesType states which space x/y are in,
        /// image coordinates by default.
        /// </summary>
        void MoveMouse(int x, int y, int onDisplayX, int onDisplayY, MouseButton? button, MouseSpeed mouseSpeed, CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.ImageCoordinates);
        void Click(int x, int y, int onDisplayX, int onDisplayY, MouseButton button, int amount, CoordinatesTypeEnum coordinatesType, CancellationToken token = default);
        void Press(int x, int y, MouseButton button, CoordinatesTypeEnum coordinatesType= CoordinatesTypeEnum.ImageCoordinates);

        void Release(int x, int y, MouseButton button, CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.ImageCoordinates);
        void Scroll(int x, int y, int onDisplayX, int onDisplayY, bool scrollUp, int amount, double delay, MouseSpeed mouseSpeed, CoordinatesTypeEnum coordinatesType = CoordinatesTypeEnum.ImageCoordinates,
            CancellationToken token = default);

        /// <summary>
        /// Output and the exit code come through TerminalAnswerAction and TerminalExitCodeAction,
        /// not as a return value.
        /// </summary>
        void ExcuteTerminalCommand(string command, string workingFolder, string user, string password);

        void StopExecutionTerminal();
        bool FileIsExistsRequestExecute(string filePath, bool isRelativeTmpFolderPath, CancellationToken token);
        string SaveToTmpFileRequestExecute(string filename, byte[] file, bool overrideFile, CancellationToken token);
        /// <summary>
        /// Failures come back inside ErrorableExecutionResult rather than being thrown.
        /// </summary>
        ErrorableExecutionResult<HttpResponseResult> HttpRequestExecute(string method, string headers, string url, string body, bool acceptAnyCertificate, int timeout,
            PreferencesHttpProxy httpProxy, CancellationToken token);
        /// <summary>
        /// The TimeSpan is paired with rows, each row a column-name to value map.
        /// </summary>
        ErrorableExecutionResult<Tuple<TimeSpan, List<Dictionary<string, dynamic>>>> ExecuteQuery(string connectionString, string query, int timeout);
        ErrorableExecutionResult<List<string>> GetQueryColumns(string connection, string query, int timeout);

        void PressKey(KeyboardKey key);
        void ReleaseKey(KeyboardKey key);
        /// <summary>
        /// The Async suffix means the release is requested and the call may return first.
        /// </summary>
        void ReleaseAllKeysAsync();
        void ReleaseKeysAsync(KeyboardKey[] keys);
        void PressKeysAsync(KeyboardKey[] keys);

        BusinessModels.Environments.EnvironmentBM Environment { get; }

        IWebClientConnectionWorker Web { get; }
        IWorkbookClientConnectionWorker Workbook { get; }
        IDesktopUIClientConnectionWorker DesktopUI { get; }
        IRuntimeCodeClientConnectionWorker Code { get; }
        void SwitchScreen(int screenIndex);
    }
}
