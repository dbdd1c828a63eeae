using System;
using System.Drawing;
using System.Linq;

namespace PrineRo.Logic.DaldeRo.Shared
{
    /// <summary>
    /// A snapshot of the display devices in the order the native layer lists them.
    /// </summary>
    public sealed class DisplayDevicesConfiguration
    {
        public DisplayDevicesConfiguration(DisplayDevice[] devices)
        {
            Devices = devices;
        }

        public DisplayDevice[] Devices { get; }

        public DisplayDevice Get(int index)
        {
            return Devices[index];
        }

        public int? PrimaryDeviceIndex()
        {
            return IndexOf(d => d.Main);
        }

        public int? DeviceIndex(uint id)
        {
            return IndexOf(d => d.Id == id);
        }

        public ScreensConfiguration ToScreensConfiguration(int activeScreenIndex)
        {
            return new ScreensConfiguration(Devices.Select(d => new Rectangle(d.Position, d.Resolution.ToSize())).ToArray(),
                                            activeScreenIndex);
        }

        public override bool Equals(object obj)
        {
            return obj is DisplayDevicesConfiguration other && other.Devices.SequenceEqual(Devices);
        }

        public override int GetHashCode()
        {
            return Devices.Length;
        }

        private int? IndexOf(Predicate<DisplayDevice> match)
        {
            var index = Array.FindIndex(Devices, match);
            return index < 0 ? (int?)null : index;
        }
    }
}
