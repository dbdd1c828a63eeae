// Stand-in for macOS: the managed side of the native agent binding (ltagent over CoreGraphics and
// AppKit). It serves the two displays and their modes described below, kept in memory, and starts
// the stand-in marker tool (bin/mark-display, found on PATH).
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;

using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global;
using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.OSX.Adapter.Infrastructure.Exceptions;

namespace PrineRo.OSX.Adapter.Infrastructure
{
    internal static class InteropHelper
    {
        private sealed class StubDisplay
        {
            public uint Id;
            public bool Main;
            public Resolution[] Modes;
            public Resolution Current;
        }

        /// <summary>
        /// Guards the displays; the first mode of each display is its native one. Display 2 stands
        /// right of display 1.
        /// </summary>
        internal static readonly object Sync = new object();

        private static readonly StubDisplay[] Displays =
        {
            new StubDisplay { Id = 1, Main = true, Modes = new[] { new Resolution(2560, 1600), new Resolution(1920, 1200), new Resolution(1440, 900) } },
            new StubDisplay { Id = 2, Main = false, Modes = new[] { new Resolution(1920, 1080), new Resolution(1280, 720) } },
        };

        static InteropHelper()
        {
            foreach (var display in Displays)
            {
                display.Current = display.Modes[0];
            }
        }

        public static SystemType SystemType => SystemType.OSX;

        public static DisplayDevice[] GetDisplayDevices()
        {
            lock (Sync)
            {
                var x = 0;
                return Displays.Select(d =>
                    {
                        var device = new DisplayDevice(d.Id, new Point(x, 0), d.Current, DPI.Default, d.Main);
                        x += d.Current.Width;
                        return device;
                    }).ToArray();
            }
        }

        public static DisplayDeviceWithModes[] GetDisplayDevicesWithModes()
        {
            lock (Sync)
            {
                return GetDisplayDevices().Select(d => new DisplayDeviceWithModes(d, Displays.First(s => s.Id == d.Id).Modes)).ToArray();
            }
        }

        /// <summary>
        /// Resolution.Native means the display's native mode; a mode the display lacks gives false.
        /// A change is announced like macOS does, through GlobalEvents.
        /// </summary>
        public static bool SetResolution(DisplayDevice device, Resolution resolution)
        {
            bool changed;
            lock (Sync)
            {
                var display = Displays.FirstOrDefault(d => d.Id == device.Id);
                var mode = resolution == Resolution.Native ? display?.Modes[0] : resolution;
                if (display == null || !display.Modes.Contains(mode))
                {
                    return false;
                }

                changed = display.Current != mode;
                display.Current = mode;
            }

            if (changed)
            {
                GlobalEvents.RaiseDisplayReconfiguration(device.Id);
            }
            return true;
        }

        /// <summary>
        /// The stand-in has no windows, so no display holds the active one.
        /// </summary>
        public static uint? GetIdOfDisplayWithActiveWindow()
        {
            return null;
        }

        public static Process MarkDisplay(int index, int timeMs)
        {
            var devices = GetDisplayDevices();
            if (index < 0 || index >= devices.Length)
            {
                throw new NativeException(ltagent.lt_error.LT_DISPLAY_NOT_FOUND, $"no display with index {index}");
            }

            return Process.Start(new ProcessStartInfo("mark-display", $"{devices[index].Id} {timeMs}") { UseShellExecute = false });
        }

        /// <summary>
        /// Reads the parent id from /proc; -1 when the process is unknown.
        /// </summary>
        public static int GetParentProcessId(int processId)
        {
            try
            {
                var stat = File.ReadAllText($"/proc/{processId}/stat");
                return int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            }
            catch (IOException)
            {
                return -1;
            }
        }

        /// <summary>
        /// The stand-in has no windows to hide, maximize or show; these only check the app's
        /// process exists.
        /// </summary>
        public static void HideApp(int processId)
        {
            Process.GetProcessById(processId).Dispose();
        }

        public static void MaximizeApp(int processId)
        {
            Process.GetProcessById(processId).Dispose();
        }

        public static void ShowApp(int processId)
        {
            Process.GetProcessById(processId).Dispose();
        }
    }
}
