using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace PrineRo.Common.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Ranks the interface types allowed as the MAC source, and the higher rank wins, so wired
        /// Ethernet beats Wi-Fi. Unlisted types are never chosen.
        /// </summary>
        private static readonly IDictionary<NetworkInterfaceType, int> _validInterfaceTypes =
            new Dictionary<NetworkInterfaceType, int>
        {
            { NetworkInterfaceType.Wireless80211, 10 },
            { NetworkInterfaceType.Ethernet3Megabit, 20 },
            { NetworkInterfaceType.FastEthernetFx, 30 },
            { NetworkInterfaceType.FastEthernetT, 40 },
            { NetworkInterfaceType.Ethernet, 400 },
            { NetworkInterfaceType.GigabitEthernet, 500 },
        };

        /// <summary>
        /// Picks an up interface of a listed type with a non-empty address, highest rank first.
        /// Ties are broken by the address string, descending, so repeated calls pick the same one.
        /// Returns null when none qualifies.
        /// </summary>
        public static PhysicalAddress GetMACAddress()
        {
            var networkInterfaces = NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(x => x.OperationalStatus == OperationalStatus.Up)
                .Where(x => _validInterfaceTypes.Keys.Contains(x.NetworkInterfaceType))
                .Where(x => !string.IsNullOrWhiteSpace(x.GetPhysicalAddress().ToString()))
                .OrderByDescending(x => _validInterfaceTypes[x.NetworkInterfaceType])
                .ThenByDescending(x => x.GetPhysicalAddress().ToString())
                .ToList();

            if (!networkInterfaces.Any())
            {
                return null;
            }

            return networkInterfaces.First().GetPhysicalAddress();
        }

        /// <summary>
        /// True if any address of host is loopback or belongs to this machine. Any resolution
        /// failure yields false.
        /// </summary>
        public static bool IsLocalIpAddress(string host)
        {
            try
            {
                var localIPs = Dns.GetHostAddresses(Dns.GetHostName());

                if (Dns.GetHostAddresses(host).Any(a => IPAddress.IsLoopback(a) || localIPs.Contains(a)))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }
    }
}
