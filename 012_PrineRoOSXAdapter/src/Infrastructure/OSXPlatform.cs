using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using PrineRo.Common.Exceptions;
using PrineRo.Common.Global;
using PrineRo.Common.Global.Logging;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Extensions;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.OSX.Adapter.Infrastructure
{
    /// <summary>
    /// macOS implementation of the platform abstraction; members with no macOS counterpart throw
    /// NotSupportedException or do nothing.
    /// </summary>
    internal sealed class OSXPlatform : IPlatform
    {
        private static readonly ILog _logger = AppLogger.GetForCurrentClass();
        /// <summary>
        /// Only instance, since the constructor is private.
        /// </summary>
        public static readonly IPlatform Instance = new OSXPlatform();

        /// <summary>
        /// Seconds to wait for a pbcopy or pbpaste process to exit.
        /// </summary>
        private const int WaitTimeOut = 30;

        private OSXPlatform()
        {
        }

        public PrineRo.Common.BusinessEntites.Display GetDisplay(int index)
        {
            var devices = InteropHelper.GetDisplayDevices();
            if (!devices.Any())
            {
                throw new Exception("can't find any display");
            }

            // An index outside the device list falls back to the main display; if none is marked
            // main, the first device is used.
            var device =
                index >= 0 && index < devices.Length
                    ? devices[index]
                    : devices.OrderByDescending(v => v.Main).First();

            // Bounds start at the device position and span its resolution, e.g. position (1920,0)
            // with 1280x800 gives a rectangle from x 1920 to 3200.
            var bounds = new Rectangle(device.Position, device.Resolution.ToSize());

            return new PrineRo.Common.BusinessEntites.Display(device.Position, device.Resolution, bounds, device.DPI);
        }

        /// <summary>
        /// Never assigned, so it keeps the enum's default value.
        /// </summary>
        public SystemType SystemType { get; }

        public int GetParentPID(int processId)
        {
            return InteropHelper.GetParentProcessId(processId);
        }

        public int GetProcessIdByWindowHandle(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public void MinimizeMainWindow(BrowserType browserType, Process process)
        {
            InteropHelper.HideApp(process.Id);
        }

        public void MaximizeMainWindow(BrowserType browserType, Process process)
        {
            InteropHelper.MaximizeApp(process.Id);
        }

        public void RestoreMainWindow(BrowserType browserType, Process process)
        {
            InteropHelper.ShowApp(process.Id);
        }

        public List<IntPtr> GetAppFrameworkHostHandles()
        {
            throw new NotSupportedException();
        }

        public List<IntPtr> GetExplorerWindowsHandles()
        {
            throw new NotSupportedException();
        }

        public int TryGetMainWindowByFileName(string filePath)
        {
            throw new NotSupportedException();
        }

        public void ManageUpdateSapProviderWhileExecution(bool isPause)
        {
        }

        /// <summary>
        /// Reads the general pasteboard through pbpaste; on failure returns false with text left
        /// empty.
        /// </summary>
        public bool TryGetText(out string text)
        {
            text = string.Empty;

            try
            {
                var psi = new ProcessStartInfo("pbpaste", "-pboard general");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;

                var s = string.Empty;
                // Standard output is read to the end before the exit wait, so a long clipboard
                // cannot fill the pipe and stall the child.
                ExecuteOSX(psi, a => s = a.StandardOutput.ReadToEnd(), WaitTimeOut);

                text = s;
                return true;
            }
            catch (Exception ex)
                when (ex is ClipboardException)
            {
                _logger.Error(ex, "Error occurred during getting text from clipboard.");
                return false;
            }
        }

        /// <summary>
        /// Writes text to the general pasteboard through pbcopy; returns false if starting or
        /// feeding the process fails.
        /// </summary>
        public bool TrySetText(string text)
        {
            try
            {
                var psi = new ProcessStartInfo("pbcopy", "-pboard general -Prefer txt");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = false;
                psi.RedirectStandardInput = true;

                ExecuteOSX(psi, a =>
                                    {
                                        a.StandardInput.Write(text);
                                        // Closing stdin gives pbcopy its end of input; without it
                                        // pbcopy keeps waiting until the timeout.
                                        a.StandardInput.Close();
                                    }, WaitTimeOut);
                return true;
            }
            catch (Exception ex)
                when (ex is ClipboardException)
            {
                _logger.Error(ex, "Error occurred during setting text to clipboard.");
                return false;
            }
        }

        public void SetForegroundWindow(Process process)
        {
            InteropHelper.ShowApp(process.Id);
        }

        public IntPtr SetForegroundWindow(IntPtr process)
        {
            throw new NotSupportedException();
        }

        public void RestoreMainWindow(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public IntPtr GetForegroundWindow()
        {
            throw new NotSupportedException();
        }

        public bool IsWindowAccessDenied(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public bool IsProcessAccessDenied(int pid)
        {
            throw new NotSupportedException();
        }

        public Rectangle GetWindowCanvasRectangle(IntPtr windowHandle, BrowserType browserType = BrowserType.NotDefined)
        {
            // Always an empty rectangle on this platform.
            return new Rectangle(0, 0, 0, 0);
        }

        public void SetWindowPosition(BrowserType browserType, Process process, Point position)
        {
        }

        /// <summary>
        /// Starts the process, runs the action on it, then waits up to waitTimeout seconds; the
        /// process is not killed if it overruns.
        /// </summary>
        private static void ExecuteOSX(
            ProcessStartInfo processInfo,
            Action<Process> action,
            int waitTimeout = WaitTimeOut)
        {
            try
            {
                using (var p = new Process())
                {
                    p.StartInfo = processInfo;
                    p.Start();
                    action(p);
                    p.WaitForExit(waitTimeout.FromSecondsToMillisecondsForWaitSafe());
                }
            }
            catch (Exception ex)
            {
                // Any failure, including from the action, surfaces as ClipboardException.
                throw new ClipboardException("Error happened during work with Process.", ex);
            }
        }

        public DPI GetSystemDpi()
        {
            return DPI.Default;
        }

        public DPI GetDisplayDpi(int index)
        {
            return DPI.Default;
        }

        public byte[] ReadFile(string path)
        {
            return File.ReadAllBytes(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public bool CreateExcelFile(string path, bool overrideIfExists)
        {
            // An existing file is left untouched unless overwriting is requested.
            if (File.Exists(path) && !overrideIfExists)
            {
                return false;
            }
            return ExcelHelper.CreateExcelFile(path);
        }

        public List<IntPtr> GetRootWindowsOfProcess(int processId)
        {
            throw new NotSupportedException();
        }

        public void InitializeAutomationAlements()
        {
        }

        public IAutomationElement GetAutomationElementFromHandle(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public void TryInjectIfWpf(IAutomationElement element)
        {
            throw new NotSupportedException();
        }

        public void StartClientSideProviders(TimeSpan connectionTimeout, ProcessStartInfo processStartInfo = null)
        {
            throw new NotSupportedException();
        }

        public void StartClientSideProviders(TimeSpan connectionTimeout)
        {
            throw new NotSupportedException();
        }

        public void StartExtendedAutomationAccessibility()
        {
        }

        public IAutomationElement GetRootAutomationElement()
        {
            throw new NotSupportedException();
        }

        public IStructureChangesWaiter GetStructureChangesWaiter()
        {
            throw new NotSupportedException();
        }

        public IDesktopConditionUpgrader GetDesktopConditionUpgrader()
        {
            throw new NotSupportedException();
        }

        public IBrowserTabsManager GetBrowserTabsManager(IWebInspector webInspector)
        {
            // Returns null rather than throwing; callers must handle the missing tabs manager.
            return null;
        }

        public IntPtr GetFromPoint(Point point)
        {
            throw new NotSupportedException();
        }

        public bool IsWindowMinimized(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public int GetOSReleaseId()
        {
            throw new NotSupportedException();
        }


        public int GetWindowTextLength(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public int GetWindowText(IntPtr handle, StringBuilder stringBuilder, int maxCount)
        {
            throw new NotSupportedException();
        }

        public bool IsHandleActive(IntPtr handle)
        {
            throw new NotSupportedException();
        }

        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        public string GetUserName()
        {
            return Environment.UserName;
        }
    }
}
