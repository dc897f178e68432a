/*
 * Keeps a cached network-availability flag that the iTuner NetworkStatus change event refreshes,
 * and offers a property that queries availability directly on each read.
 */
using iTuner;
namespace VersionCheck
{
    /// <summary>
    /// 检查网络是否正常。
    /// </summary>
    public class NetworkStatusCheck
    {
        private static bool isInit = false;

        public static bool NetworkStatusIsAvailable = false;

        public static void Init()
        {
            if (!isInit)
            {
                UpdateStatus();
            }
        }

        private static void DoAvailabilityChanged(object sender, NetworkStatusChangedArgs e)
        {
            UpdateStatus();
        }

        public static void UpdateStatus()
        {
            // Detaching before attaching keeps repeated calls from subscribing the handler more
            // than once.
            NetworkStatus.AvailabilityChanged -= DoAvailabilityChanged;
            NetworkStatusIsAvailable = NetworkStatus.IsAvailable;
            NetworkStatus.AvailabilityChanged += DoAvailabilityChanged;
        }

        /// <summary>
        /// 网络连接状态
        /// </summary>
        public static bool IsCheckNetworkConnection
        {
            get
            {
                // Independent of the cached field; each read calls NetworkStatus again.
                return NetworkStatus.IsNetworkAvailable();
            }
        }
    }
}
