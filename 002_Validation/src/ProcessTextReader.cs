using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Validation
{
    /// <summary>
    /// The text a task works on: the content read from the task's files or from a running
    /// application (Content), the detail of the last result read back (lastDetail) and the text of
    /// the task description (Text); and the creation of an application object by its ProgID.
    /// </summary>
    public static partial class ProcessTextReader
    {
        public static string Content = "";
        public static string lastDetail = "";
        public static string Text = "";

        /// <summary>Creates the application object registered under progId.</summary>
        public static object CreateObject(string progId)
        {
            return Microsoft.VisualBasic.Interaction.CreateObject(progId);
        }

        /// <summary>
        /// Fills network from the first working network interface other than loopback: host name,
        /// IPv4 address, MAC address, gateway and DNS server. False when there is none.
        /// </summary>
        public static bool ReadNetworkInfo(NetworkInfo network)
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                IPInterfaceProperties properties = adapter.GetIPProperties();
                UnicastIPAddressInformation address = properties.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                if (address == null)
                {
                    continue;
                }
                network.HostName = Dns.GetHostName();
                network.IpAddress = address.Address.ToString();
                network.MacAddress = adapter.GetPhysicalAddress().ToString();
                GatewayIPAddressInformation gateway = properties.GatewayAddresses.FirstOrDefault();
                network.Gateway = gateway == null ? "" : gateway.Address.ToString();
                IPAddress dns = properties.DnsAddresses.FirstOrDefault();
                network.DnsServer = dns == null ? "" : dns.ToString();
                return true;
            }
            return false;
        }
    }
}
