/*
 * Receives geofence state changes from Shiny and forwards them to the service manager. It does so
 * only for regions that also appear in the geofence list saved on the local drive, and it passes
 * that saved region's backend Id along with the platform identifier.
 */
namespace renbetro.Features.Geofencing;

public class GeofenceDelegate : IGeofenceDelegate
{
    private readonly IServiceManager _serviceManager;
    private readonly IStorageService _storageService;

    public GeofenceDelegate(IServiceManager serviceManager,  IStorageService storageService)
    {
        _serviceManager = serviceManager;
        _storageService = storageService;
    }

    public async Task OnStatusChanged(GeofenceState newStatus, GeofenceRegion region)
    {
        string logTag = $"{this}.OnStatusChanged";
        try
        {
            Track.Info(logTag, $"{newStatus} {region.Identifier}");
            // Matches by exact, case-sensitive identifier; the result is null both when no list is
            // stored and when no stored region matches.
            var geofencing_region = _storageService.LocalDrive.GetCurrentGeofences()?.Where((VelreVel.AppBackend.Model.GeofenceRegion f) => f.Identifier.Equals(region.Identifier)).FirstOrDefault();
            if (geofencing_region == null)
            {
                return;
            }
            if (newStatus == GeofenceState.Entered)
            {
                _serviceManager.OnGeofenceEntered(region.Identifier, geofencing_region.Id);
            }
            else if (newStatus == GeofenceState.Exited)
            {
                _serviceManager.OnGeofenceExited(region.Identifier, geofencing_region.Id);
            }
            else
            {
                // Any state other than Entered or Exited is reported as lingering.
                _serviceManager.OnGeofenceLingered(region.Identifier, geofencing_region.Id);
            }
        }
        catch (System.Exception ex)
        {
            // Errors are logged and swallowed, so they do not propagate back to the geofencing
            // callback.
            Track.Exception(logTag, ex);
        }
    }
}
