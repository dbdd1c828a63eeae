using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Abstractions.Factories;
using PrineRo.Common.Global.Web;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Operating-system access to windows, processes, displays and UI Automation. Where documented,
    /// failures come back as -1 rather than exceptions.
    /// </summary>
    public interface IPlatform
    {
        /// <summary>
        /// Operating system
        /// </summary>
        SystemType SystemType { get; }

        /// <summary>
        /// Gets the parent process id of the process
        /// </summary>
        /// <param name="pid"> Child process id</param>
        /// <returns> Parent process id or -1</returns>
        int GetParentPID(int pid);

        /// <summary>
        /// Gets the process that created the window.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns> PID of the process or -1 if error</returns>
        int GetProcessIdByWindowHandle(IntPtr handle);

        /// <summary>
        /// The window operations take the browser type together with the process that owns the
        /// window.
        /// </summary>
        void MinimizeMainWindow(BrowserType browserType, Process process);

        void MaximizeMainWindow(BrowserType browserType, Process process);

        void RestoreMainWindow(BrowserType browserType, Process process);

        /// <summary>
        /// Advanced system windows UI access
        /// </summary>
        /// <returns></returns>
        List<IntPtr> GetAppFrameworkHostHandles();

        /// <summary>
        /// Advanced system windows UI access
        /// </summary>
        /// <returns></returns>
        List<IntPtr> GetExplorerWindowsHandles();

        int TryGetMainWindowByFileName(string fileName);

        void SetWindowPosition(BrowserType browserType, Process process, Point position);

        Display GetDisplay(int index);

        bool IsHandleActive(IntPtr handle);

        /// <summary>
        /// Try pattern: false means the text could not be read, and the out value must not be used.
        /// </summary>
        bool TryGetText(out string text);

        /// <summary>
        /// Returns false when the text could not be written.
        /// </summary>
        bool TrySetText(string text);

        void SetForegroundWindow(Process process);

        /// <summary>
        /// Unlike the Process overload, this one takes a handle and returns a handle.
        /// </summary>
        IntPtr SetForegroundWindow(IntPtr handle);

        IntPtr GetForegroundWindow();

        bool IsWindowAccessDenied(IntPtr handle);

        bool IsProcessAccessDenied(int pid);

        /// <summary>
        /// browserType defaults to NotDefined, so plain windows need no browser type.
        /// </summary>
        Rectangle GetWindowCanvasRectangle(IntPtr windowHandle, BrowserType browserType = BrowserType.NotDefined);

        /// <summary>
        /// Gets System Screen DPI
        /// </summary>
        DPI GetSystemDpi();

        /// <summary>
        /// Gets of the Display by Index
        /// </summary>
        /// <param name="index"></param>
        /// <returns> DPI.Dpi100 or defined value by index</returns>
        DPI GetDisplayDpi(int index);

        byte[] ReadFile(string path);

        /// <summary>
        /// May return an empty list when the process has no root windows.
        /// </summary>
        List<IntPtr> GetRootWindowsOfProcess(int processId);

        void InitializeAutomationAlements();

        IAutomationElement GetAutomationElementFromHandle(IntPtr handle);

        /// <summary>
        /// connectionTimeout bounds how long provider start-up may wait.
        /// </summary>
        void StartClientSideProviders(TimeSpan connectionTimeout);

        IAutomationElement GetRootAutomationElement();

        IStructureChangesWaiter GetStructureChangesWaiter();

        IDesktopConditionUpgrader GetDesktopConditionUpgrader();

        /// <summary>
        /// Maps a screen point to a handle. The parameter type is System.Drawing.Point.
        /// </summary>
        IntPtr GetFromPoint(Point point);
    }
}
