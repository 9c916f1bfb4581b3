// Stand-in for Microsoft.Maui.ApplicationModel.AppInfo and Microsoft.Maui.Devices.DeviceInfo (MAUI Essentials).
namespace Microsoft.Maui.ApplicationModel
{
    public enum AppTheme { Unspecified, Light, Dark }

    public static class AppInfo
    {
        public static string PackageName => "com.example.mobileapp";
        public static string Name => "renbetro";
        public static string VersionString => "5.0.0";
        public static string BuildString => "500";
        public static AppTheme RequestedTheme => AppTheme.Light;
        /// <summary>
        /// Adds a line to DeviceRequests instead of opening the app's settings page as MAUI does.
        /// </summary>
        public static void ShowSettingsUI() => DeviceRequests.Add("ShowSettingsUI");
    }
}

namespace Microsoft.Maui.Devices
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) { this.name = name; }
        public static DevicePlatform Android { get; } = new("Android");
        public static DevicePlatform iOS { get; } = new("iOS");
        public static DevicePlatform Unknown { get; } = new("Unknown");
        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? "Unknown";
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android here, while MAUI reports the platform the app runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static string Manufacturer => "Google";
        public static string Model => "Pixel";
        public static Version Version => new Version(14, 0);
        public static string VersionString => "14";
    }
}
