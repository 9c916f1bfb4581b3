// Stand-in for Microsoft.Maui.Devices.Sensors.Location and Geocoding (MAUI Essentials).
// Geocoding looks postcodes and town names (any case) up in a small table (postcodes.csv) that ships with the stand-in.
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Devices.Sensors
{
    public enum DistanceUnits { Kilometers, Miles }

    public static class LocationExtensions
    {
        public static double CalculateDistance(this Location locationStart, Location locationEnd, DistanceUnits units)
            => Location.CalculateDistance(locationStart, locationEnd, units);
    }

    /// <summary>
    /// Only latitude, longitude and time here, while MAUI's Location also carries altitude,
    /// accuracy, speed and course.
    /// </summary>
    public class Location
    {
        public Location() { }
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public Location(Location point) : this(point.Latitude, point.Longitude) { Timestamp = point.Timestamp; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.UtcNow;

        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
            => CalculateDistance(locationStart.Latitude, locationStart.Longitude, locationEnd.Latitude, locationEnd.Longitude, units);

        public static double CalculateDistance(double latitudeStart, double longitudeStart, double latitudeEnd, double longitudeEnd, DistanceUnits units)
        {
            const double earthRadiusKm = 6371.0;
            double dLat = ToRadians(latitudeEnd - latitudeStart), dLon = ToRadians(longitudeEnd - longitudeStart);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(ToRadians(latitudeStart)) * Math.Cos(ToRadians(latitudeEnd)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double km = earthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Kilometers ? km : km / 1.609344;
        }

        static double ToRadians(double degrees) => degrees * Math.PI / 180.0;

        public override string ToString() => $"Latitude: {Latitude}, Longitude: {Longitude}";
    }

    public static class Geocoding
    {
        static Dictionary<string, Location> table;

        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            table ??= Load();
            // Only the text before the first comma is looked up, in the bundled table, and an
            // unknown key gives an empty list, while MAUI passes the whole address to the platform
            // geocoder.
            var postcode = new string((address ?? "").TakeWhile(c => c != ',').ToArray()).Trim();
            IEnumerable<Location> found = table.TryGetValue(postcode, out var location) ? new[] { new Location(location) } : Array.Empty<Location>();
            return Task.FromResult(found);
        }

        static Dictionary<string, Location> Load()
        {
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("postcodes.csv");
            using var reader = new StreamReader(stream);
            var result = new Dictionary<string, Location>(StringComparer.OrdinalIgnoreCase);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var parts = line.Split(';');
                if (parts.Length < 3 || line.StartsWith('#')) continue;
                result[parts[0]] = new Location(double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(parts[2], CultureInfo.InvariantCulture));
            }
            return result;
        }
    }
}
