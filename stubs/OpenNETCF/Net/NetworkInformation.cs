/*
 * Stand-in for OpenNETCF.Net.NetworkInformation: the network interfaces of the device, wired and
 * wireless (Wireless Zero Config). Here GetAllNetworkInterfaces lists this machine's interfaces
 * (System.Net.NetworkInformation); this machine has no wireless interfaces, so none of the
 * wireless types is ever listed. Their members work on the interface's own lists of access points.
 * The device keeps each adapter's settings in the registry key Comm\<adapter>\Parms\TcpIp; an
 * adapter listed here with none stored there gets its current ones (no DHCP, its first IPv4
 * address, subnet mask and gateway).
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using Microsoft.Win32;

namespace OpenNETCF.Net.NetworkInformation
{
    public interface INetworkInterface
    {
        string Name { get; }
        void Rebind();
    }

    public class NetworkInterface : INetworkInterface
    {
        protected NetworkInterface(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Makes the adapter take up its stored settings again. The settings of this machine's
        /// interfaces are not the program's to change, so nothing is rebound here.
        /// </summary>
        public virtual void Rebind()
        {
        }

        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            List<INetworkInterface> list = new List<INetworkInterface>();
            foreach (System.Net.NetworkInformation.NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                StoreSettings(ni);
                list.Add(new NetworkInterface(ni.Name));
            }
            return list.ToArray();
        }

        private static void StoreSettings(System.Net.NetworkInformation.NetworkInterface ni)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Comm\\" + ni.Name + "\\Parms\\TcpIp"))
            {
                if (key.GetValue("EnableDHCP") != null)
                    return;
                string ip = "", mask = "", gateway = "";
                System.Net.NetworkInformation.IPInterfaceProperties p = ni.GetIPProperties();
                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation a in p.UnicastAddresses)
                {
                    if (a.Address.AddressFamily == AddressFamily.InterNetwork && ip.Length == 0)
                    {
                        ip = a.Address.ToString();
                        mask = a.IPv4Mask.ToString();
                    }
                }
                foreach (System.Net.NetworkInformation.GatewayIPAddressInformation g in p.GatewayAddresses)
                {
                    if (g.Address.AddressFamily == AddressFamily.InterNetwork && gateway.Length == 0)
                        gateway = g.Address.ToString();
                }
                key.SetValue("IpAddress", ip);
                key.SetValue("Subnetmask", mask);
                key.SetValue("DefaultGateway", gateway);
                key.SetValue("EnableDHCP", 0);
            }
        }
    }

    public class WirelessNetworkInterface : NetworkInterface
    {
        protected WirelessNetworkInterface(string name) : base(name)
        {
        }
    }

    public enum AuthenticationMode
    {
        Open
    }

    public enum WEPStatus
    {
        WEPDisabled
    }

    public class EAPParameters
    {
    }

    public class AccessPoint
    {
        public AccessPoint(string name, int signalStrength, AuthenticationMode authenticationMode, WEPStatus privacy)
        {
            Name = name;
            SignalStrength = signalStrength;
            AuthenticationMode = authenticationMode;
            Privacy = privacy;
        }

        public string Name { get; private set; }
        public int SignalStrength { get; private set; }
        public AuthenticationMode AuthenticationMode { get; private set; }
        public WEPStatus Privacy { get; private set; }
    }

    public class AccessPointCollection : IEnumerable<AccessPoint>
    {
        private readonly List<AccessPoint> mItems;

        public AccessPointCollection(IEnumerable<AccessPoint> items)
        {
            mItems = new List<AccessPoint>(items);
        }

        public IEnumerator<AccessPoint> GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WirelessZeroConfigNetworkInterface : WirelessNetworkInterface
    {
        private readonly List<AccessPoint> mNearby = new List<AccessPoint>();
        private readonly List<AccessPoint> mPreferred = new List<AccessPoint>();

        protected WirelessZeroConfigNetworkInterface(string name) : base(name)
        {
        }

        public AccessPointCollection NearbyAccessPoints
        {
            get { return new AccessPointCollection(mNearby); }
        }

        public AccessPointCollection PreferredAccessPoints
        {
            get { return new AccessPointCollection(mPreferred); }
        }

        /// <summary>
        /// The preferred networks that are also nearby.
        /// </summary>
        public AccessPointCollection NearbyPreferredAccessPoints
        {
            get { return new AccessPointCollection(mPreferred.FindAll(p => mNearby.Exists(n => n.Name == p.Name))); }
        }

        public bool AddPreferredNetwork(string SSID, bool infrastructureMode, string key, int keyIndex, AuthenticationMode authMode, WEPStatus privacyMode, EAPParameters eapParameters)
        {
            mPreferred.RemoveAll(p => p.Name == SSID);
            AccessPoint nearby = mNearby.Find(n => n.Name == SSID);
            mPreferred.Add(new AccessPoint(SSID, nearby != null ? nearby.SignalStrength : 0, authMode, privacyMode));
            return true;
        }

        /// <summary>
        /// Moves the preferred network SSID to the head of the list, the one connected first.
        /// </summary>
        public bool ConnectToPreferredNetwork(string SSID)
        {
            AccessPoint ap = mPreferred.Find(p => p.Name == SSID);
            if (ap == null)
                return false;
            mPreferred.Remove(ap);
            mPreferred.Insert(0, ap);
            return true;
        }

        public bool RemovePreferredNetwork(string SSID)
        {
            return mPreferred.RemoveAll(p => p.Name == SSID) > 0;
        }
    }
}
