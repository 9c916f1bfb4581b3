// Stand-in for Shiny.Locations (geofencing and GPS): the geofence manager keeps the monitored regions and lets a caller raise a
// region's entry or exit, which reaches the registered IGeofenceDelegate; the GPS reads the device stand-in's last known position
// and takes a fix of its current one.
using System.Reactive.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices.Sensors;

namespace Shiny.Locations
{
    public enum GeofenceState { Unknown, Entered, Exited }

    public record Position(double Latitude, double Longitude);

    public record GeofenceRegion(string Identifier, Position Center, Distance Radius, bool SingleUse = false,
        bool NotifyOnEntry = true, bool NotifyOnExit = true);

    public record GpsReading(Position Position, DateTimeOffset Timestamp);

    public interface IGeofenceDelegate
    {
        Task OnStatusChanged(GeofenceState newStatus, GeofenceRegion region);
    }

    public interface IGeofenceManager
    {
        Task<AccessState> RequestAccess();
        IList<GeofenceRegion> GetMonitorRegions();
        Task StartMonitoring(GeofenceRegion region);
        Task StopMonitoring(string identifier);
        Task StopAllMonitoring();
    }

    public class GeofenceManager : IGeofenceManager
    {
        readonly IServiceProvider services;
        readonly Dictionary<string, GeofenceRegion> regions = new();

        public GeofenceManager(IServiceProvider services) { this.services = services; }

        public Task<AccessState> RequestAccess() => Task.FromResult(AccessState.Available);

        public IList<GeofenceRegion> GetMonitorRegions()
        {
            lock (regions) return regions.Values.ToList();
        }

        public Task StartMonitoring(GeofenceRegion region)
        {
            ArgumentNullException.ThrowIfNull(region);
            lock (regions) regions[region.Identifier] = region;
            return Task.CompletedTask;
        }

        public Task StopMonitoring(string identifier)
        {
            lock (regions) regions.Remove(identifier);
            return Task.CompletedTask;
        }

        public Task StopAllMonitoring()
        {
            lock (regions) regions.Clear();
            return Task.CompletedTask;
        }

        /// <summary>
        /// What the platform does when the device crosses a region's border: tells the registered delegates, if the region is
        /// monitored and asked to be told of this state. Returns whether the delegates were told.
        /// </summary>
        public async Task<bool> RaiseStatusChanged(string identifier, GeofenceState state)
        {
            GeofenceRegion region;
            lock (regions)
            {
                if (!regions.TryGetValue(identifier, out region)) return false;
            }
            if ((state == GeofenceState.Entered && !region.NotifyOnEntry) || (state == GeofenceState.Exited && !region.NotifyOnExit))
                return false;
            if (region.SingleUse) await StopMonitoring(identifier);
            foreach (var geofenceDelegate in services.GetServices<IGeofenceDelegate>())
                await geofenceDelegate.OnStatusChanged(state, region);
            return true;
        }
    }

    public interface IGpsManager
    {
        IObservable<GpsReading> GetLastReading();
        IObservable<GpsReading> GetCurrentPosition();
    }

    public class GpsManager : IGpsManager
    {
        public IObservable<GpsReading> GetLastReading() => Observable.FromAsync(Geolocation.GetLastKnownLocationAsync).Select(Reading);

        public IObservable<GpsReading> GetCurrentPosition() => Observable.FromAsync(() => Geolocation.GetLocationAsync()).Select(Reading);

        static GpsReading Reading(Location location)
            => location == null ? null : new GpsReading(new Position(location.Latitude, location.Longitude), location.Timestamp);
    }

    public static class GpsManagerExtensions
    {
        public static IObservable<GpsReading> GetLastReadingOrCurrentPosition(this IGpsManager gpsManager)
            => gpsManager.GetLastReading().SelectMany(reading => reading != null ? Observable.Return(reading) : gpsManager.GetCurrentPosition());
    }
}
