// Stand-in for Microsoft.Maui.Networking.Connectivity (MAUI Essentials): the device is online unless a caller says otherwise.
namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    /// <summary>
    /// MAUI's ConnectivityChangedEventArgs, like its IConnectivity, also carries
    /// ConnectionProfiles; this stub has no profiles at all.
    /// </summary>
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) { NetworkAccess = access; }
        public NetworkAccess NetworkAccess { get; }
    }

    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    public static class Connectivity
    {
        sealed class DeviceConnectivity : IConnectivity
        {
            NetworkAccess access = NetworkAccess.Internet;
            public NetworkAccess NetworkAccess
            {
                get => access;
                set { if (access == value) return; access = value; ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(value)); }
            }
            public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
        }

        static readonly DeviceConnectivity current = new();

        public static IConnectivity Current => current;

        public static NetworkAccess NetworkAccess => current.NetworkAccess;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add => current.ConnectivityChanged += value;
            remove => current.ConnectivityChanged -= value;
        }

        /// <summary>Sets the device's network state (as the system would), raising ConnectivityChanged.</summary>
        public static void SetNetworkAccess(NetworkAccess access) => current.NetworkAccess = access;
    }
}
