using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Calvanix.Common.Constants
{
    /// <summary>
    /// Address and host name of the current machine, read on each access.
    /// </summary>
    public static class MachineInfoContants
    {
        public static string CurrentHost
        {
            get { return Dns.GetHostName(); }
        }

        public static string CurrentIP
        {
            get
            {
                return Dns.GetHostAddresses(CurrentHost).FirstOrDefault(e => e.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
        }
    }
}
