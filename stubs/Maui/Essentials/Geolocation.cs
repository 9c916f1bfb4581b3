// Stand-in for Microsoft.Maui.Devices.Sensors.Geolocation (MAUI Essentials): the device's position comes from
// RENBETRO_POSITION ("lat,lon"), default Berlin (52.5200,13.4050), and can be moved with SetDevicePosition. The last known
// position is the one of the last move the system noticed or of the last fix (GetLocationAsync).
using System.Globalization;

namespace Microsoft.Maui.Devices.Sensors
{
    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest() { }
        public GeolocationRequest(GeolocationAccuracy accuracy) { DesiredAccuracy = accuracy; }
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { DesiredAccuracy = accuracy; Timeout = timeout; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        static Location position, lastKnown;

        /// <summary>Where the device is.</summary>
        public static Location DevicePosition
        {
            get
            {
                if (position != null) return new Location(position);
                var text = Environment.GetEnvironmentVariable("RENBETRO_POSITION");
                var parts = (text ?? "").Split(',');
                return position = parts.Length == 2
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon)
                    ? new Location(lat, lon) : new Location(52.5200, 13.4050);
            }
        }

        /// <summary>Moves the device; with noticed false (its location was off while it moved) the system keeps the last known position.</summary>
        public static void SetDevicePosition(Location location, bool noticed = true)
        {
            position = new Location(location);
            if (noticed) lastKnown = new Location(location);
        }

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(lastKnown != null ? new Location(lastKnown) : DevicePosition);
        public static Task<Location> GetLocationAsync() => Task.FromResult(lastKnown = DevicePosition);
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLocationAsync();
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => GetLocationAsync();
    }
}
