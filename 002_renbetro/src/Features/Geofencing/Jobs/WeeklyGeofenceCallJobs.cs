/*
 * Background job that refreshes the geofence list from the service and re-registers the nearby
 * regions through the base class's WeeklyUpdate. It skips a run while another run is still in
 * progress.
 */
#nullable enable
namespace renbetro.Features.Geofencing.Jobs;

public class WeeklyGeofenceCallJobs : GeofenceJob, IJob
{
    static bool running = false;

    public WeeklyGeofenceCallJobs(
        IGpsManager gpsManager,
        IGeofenceManager geofenceManager,
        IServiceManager serviceManager,
        IStorageService storageService) : base(gpsManager, geofenceManager, serviceManager, storageService)
    {}

    public async Task Run(JobInfo jobInfo, CancellationToken cancelToken)
    {
        if (running)
        {
            return;
        }

        try
        {
            running = true;
            Track.Info($"{this}", $"Job started");
            // WeeklyUpdate starts registration without awaiting it, so the running flag is cleared
            // before monitoring setup completes.
            WeeklyUpdate();
        }
        finally
        {
            running = false;
        }

    }
}
