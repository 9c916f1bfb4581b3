/*
 * Shared logic for the geofencing background jobs, which keeps device geofence monitoring limited
 * to the regions near the user. WeeklyUpdate fetches the full region list from the service
 * manager, saves it to storage and re-registers. GetTheCurrentLocationAsync compares the last
 * known position with a fresh one and, after a move of at least 30 km, re-registers from the saved
 * list. Both paths end in SortTheNearestGeolocations, which clears all monitoring and then
 * monitors every region within UserRadiusInKilometers of the last reading. All three methods log
 * and swallow their exceptions.
 */
namespace renbetro.Features.Geofencing.Jobs;

public abstract class GeofenceJob
{
    protected GeofenceJob(
        IGpsManager gpsManager,
        IGeofenceManager geofenceManager,
        IServiceManager serviceManager,
        IStorageService storageService)
    {
        _gpsManager = gpsManager;
        _geofenceManager = geofenceManager;
        _serviceManager = serviceManager;
        _storageService = storageService;
    }

    private readonly IGpsManager _gpsManager;
    private readonly IGeofenceManager _geofenceManager;
    private readonly IServiceManager _serviceManager;
    private readonly IStorageService _storageService;

    /// <summary>
    /// Registration radius around the user's position: a region 40 km away is monitored, one 60 km
    /// away is not.
    /// </summary>
    protected readonly double UserRadiusInKilometers = 50d;

    #region Methods
    protected void WeeklyUpdate()
    {
        var logTag = $"{this}.WeeklyUpdate";
        try
        {
            // If the service returns null, the stored list and the current monitoring are both
            // left as they are.
            IEnumerable<VelreVel.AppBackend.Model.GeofenceRegion> newGeofences = _serviceManager.GetAllGeofences();
                if (newGeofences != null)
                {
                    _storageService.SaveGeofenceListCollection(newGeofences.ToList());
                    // SortTheNearestGeolocations is async void, so this call returns before
                    // registration finishes, and its errors are handled inside it rather than by
                    // this catch.
                    SortTheNearestGeolocations(newGeofences);
                }
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }

    protected async Task GetTheCurrentLocationAsync()
    {
        var logTag = $"{this}.GetTheCurrentLocation";
        try
        {
            // Does nothing when there is no GPS manager or geofence access is not Available;
            // RequestAccess is run on a thread-pool thread.
            if (_gpsManager == null || await Task.Run(() => _geofenceManager.RequestAccess()) != AccessState.Available)
            {
                return;
            }

            // The first call may return a cached reading, while the second asks for a fresh fix;
            // the distance between the two shows how far the device moved since the last known
            // position.
            var lastGpsReading = await _gpsManager!.GetLastReadingOrCurrentPosition().ToTask();
            var gpsReading = await _gpsManager.GetCurrentPosition().ToTask();
            if (lastGpsReading == null || gpsReading == null)
            {
                return;
            }

            Microsoft.Maui.Devices.Sensors.Location lastLocation = new Microsoft.Maui.Devices.Sensors.Location(lastGpsReading.Position.Latitude, lastGpsReading.Position.Longitude);
            Microsoft.Maui.Devices.Sensors.Location currentLocation = new Microsoft.Maui.Devices.Sensors.Location(gpsReading.Position.Latitude, gpsReading.Position.Longitude);

            var distanceInKilometers = Microsoft.Maui.Devices.Sensors.Location.CalculateDistance(currentLocation, lastLocation, Microsoft.Maui.Devices.Sensors.DistanceUnits.Kilometers);

            // For example, a last reading 35 km from the current one triggers re-registration,
            // while 20 km does not; the list is read from local storage, not from the service.
            if (distanceInKilometers >= 30)
            {
                var newGeofences = await Task.Run(() => _storageService.LocalDrive.GetCurrentGeofences());
                // Not awaited, because SortTheNearestGeolocations returns void.
                SortTheNearestGeolocations(newGeofences);
            }
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }

    protected async void SortTheNearestGeolocations(IEnumerable<VelreVel.AppBackend.Model.GeofenceRegion> newGeofences)
    {
        string tag = $"{this}.SortTheNearestGeolocations";
        try
        {
            // Monitoring is stopped before the access check, so if access is unavailable or no
            // position is known, no regions remain monitored.
            await _geofenceManager.StopAllMonitoring();

            if (_gpsManager == null || await Task.Run(() => _geofenceManager.RequestAccess()) != Shiny.AccessState.Available)
            {
                return;
            }

            // The last reading or current position is the centre point for the radius test.
            var gpsReading = await _gpsManager.GetLastReadingOrCurrentPosition().ToTask();
            if (gpsReading == null || gpsReading.Position == null)
            {
                return;
            }

            Microsoft.Maui.Devices.Sensors.Location location = new Microsoft.Maui.Devices.Sensors.Location(gpsReading.Position.Latitude, gpsReading.Position.Longitude);

            foreach (var geofence in newGeofences)
            {
                // Each stored region's centre is measured against the user's position; only
                // regions within the radius are handed to the geofence manager.
                Microsoft.Maui.Devices.Sensors.Location geofenceLocation = new Microsoft.Maui.Devices.Sensors.Location(geofence.Position.Latitude, geofence.Position.Longitude);
                var distanceInKilometers = Microsoft.Maui.Devices.Sensors.Location.CalculateDistance(location, geofenceLocation, Microsoft.Maui.Devices.Sensors.DistanceUnits.Kilometers);
                if (distanceInKilometers <= UserRadiusInKilometers)
                {
                    // Entry and exit notifications are on and SingleUse is false, so the region
                    // keeps firing after each crossing; the region's own size comes from the
                    // stored Radius.
                    Shiny.Locations.GeofenceRegion region = new Shiny.Locations.GeofenceRegion(geofence.Identifier, new Shiny.Locations.Position(geofence.Position.Latitude, geofence.Position.Longitude), new Shiny.Distance(geofence.Radius.TotalKilometers), false, true, true)
                    {
                        NotifyOnEntry = true,
                        NotifyOnExit = true,
                        SingleUse = false
                    };

                    await _geofenceManager.StartMonitoring(region);
                }
            }
        }
        catch (System.Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
    #endregion
}
