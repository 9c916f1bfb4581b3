/*
 * Checks whether a newer build of the app exists and announces it. Start subscribes
 * OnLatestVersionReceived to the shared version event and then asks the version API for the latest
 * version of this package on this platform. The handler compares the server build number with the
 * installed build. It stores the received version info, and it publishes an UpdateAvailableEvent
 * only when the server build is higher.
 */
using Microsoft.Extensions.Configuration;

using EventBus.Maui;

using renbetro.Services.Storage;
using renbetro.Events;

using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.VersionAppInfo
{
    public class VersionAppInfoService : IVersionAppInfoService
    {
        private IStorageService _storageService;
        private VersionApiInterface _versionApi;

        /// <summary>
        /// The configuration argument is accepted but never read; only the storage service and the
        /// version API are kept.
        /// </summary>
        public VersionAppInfoService(IConfiguration config, IStorageService storageService, VersionApiInterface versionApi)
        {
            _storageService = storageService;
            _versionApi = versionApi;
        }

        public void Start()
        {
            // The handler is attached before the request is sent, so a reply that arrives quickly
            // is not lost.
            ApiEvents.Instance.Version.LatestVersionReceived += OnLatestVersionReceived;
            _versionApi.GetLatestVersion(AppInfo.PackageName, DeviceInfo.Platform.ToString());
        }

        private void OnLatestVersionReceived(object sender, VelreVel.AppBackend.Events.Models.VersionReceivedEventArgs e)
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".OnLatestVersionReceived";

            try
            {
                var FileVersion = e.VersionInfo.BuildNumber;
                var InstalledVersion = AppInfo.BuildString;
                int FileV = Int32.Parse(FileVersion);
                int InstalledV = Int32.Parse(InstalledVersion);
                _storageService.VersionInfoDetails = e.VersionInfo;
                if (FileV > InstalledV)
                {
                    MessageBus.Instance.Publish(new UpdateAvailableEvent("", e.VersionInfo, false));
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
    }
}
