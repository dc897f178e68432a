// Stand-in for iTuner's NetworkStatus, written from the project's callers: the network is available
// when an interface is up that is neither loopback nor tunnel, read from System.Net.NetworkInformation.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace iTuner
{
    public class NetworkStatusChangedArgs : EventArgs
    {
    }

    public static class NetworkStatus
    {
        private static bool lastAvailable = IsNetworkAvailable();

        /// <summary>Raised when the machine's network availability changes.</summary>
        public static event EventHandler<NetworkStatusChangedArgs> AvailabilityChanged;

        static NetworkStatus()
        {
            NetworkChange.NetworkAvailabilityChanged += (sender, e) =>
            {
                bool available = IsNetworkAvailable();
                if (available == lastAvailable) return;
                lastAvailable = available;
                if (AvailabilityChanged != null) AvailabilityChanged(null, new NetworkStatusChangedArgs());
            };
        }

        public static bool IsAvailable
        {
            get { return IsNetworkAvailable(); }
        }

        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
        }
    }
}
