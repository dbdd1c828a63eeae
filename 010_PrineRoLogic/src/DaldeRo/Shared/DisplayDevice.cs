using System.Drawing;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global;

namespace PrineRo.Logic.DaldeRo.Shared
{
    /// <summary>
    /// One display as the native layer reports it: its id, its place on the desktop, its current
    /// resolution and whether it is the main display.
    /// </summary>
    public sealed class DisplayDevice
    {
        public DisplayDevice(uint id, Point position, Resolution resolution, DPI dpi, bool main)
        {
            Id = id;
            Position = position;
            Resolution = resolution;
            DPI = dpi;
            Main = main;
        }

        public uint Id { get; }
        public Point Position { get; }
        public Resolution Resolution { get; }
        public DPI DPI { get; }
        public bool Main { get; }

        public override bool Equals(object obj)
        {
            return obj is DisplayDevice other
                   && other.Id == Id
                   && other.Position == Position
                   && other.Resolution == Resolution
                   && other.DPI.X == DPI.X
                   && other.DPI.Y == DPI.Y
                   && other.Main == Main;
        }

        public override int GetHashCode()
        {
            return (int)Id ^ Resolution.GetHashCode();
        }
    }

    /// <summary>
    /// A display with the resolutions it supports.
    /// </summary>
    public sealed class DisplayDeviceWithModes
    {
        public DisplayDeviceWithModes(DisplayDevice device, Resolution[] modes)
        {
            Device = device;
            Modes = modes;
        }

        public DisplayDevice Device { get; }
        public Resolution[] Modes { get; }
    }
}
