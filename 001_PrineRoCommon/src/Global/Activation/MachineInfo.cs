using System;
using System.Net.NetworkInformation;

#pragma warning disable 1591
namespace PrineRo.Common.Global.Activation
{
    /// <summary>
    /// Represents the current console, with it's own operating system, MAC address, machine name.
    /// </summary>
    public sealed class MachineInfo
    {
        public string MachineName { get; set; }

        public SystemType System { get; set; }

        public string MAC { get; set; }

        public override string ToString()
        {
            return String.Format("system {0}; machine name: {1}; MAC {2}", System, this.MachineName, this.MAC);
        }

        public override int GetHashCode()
        {
            // MAC, System and MachineName are the same fields Equals compares, so equal objects
            // get equal hashes. A null MAC or MachineName throws here.
            return MAC.GetHashCode() * 13 ^ System.GetHashCode() ^ 17 ^ MachineName.GetHashCode() ^ 17;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(obj, this))
            {
                return true;
            }

            if (!(obj is MachineInfo))
            {
                return false;
            }

            MachineInfo mi = (MachineInfo) obj;
            // Two machines are equal only when MAC, system type and machine name are all equal.
            return mi.MAC == this.MAC && mi.System == this.System && mi.MachineName == this.MachineName;
        }
    }
}
