/*
 * Serves the app's static settings from configuration and fetches a remote app configuration that
 * overrides service base URLs. The constructor hooks connectivity changes so that regaining
 * internet access triggers another remote fetch. The fetch asks the backend for the config of this
 * package and platform, then pushes the catalog, store info, store search and product search URLs
 * into shared singletons and a static field.
 */
using renbetro.Services.Configuration.Models;
using Microsoft.Extensions.Configuration;
using QualaLia;
using Real.StoreInfo;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.Configuration {
    public class ConfigurationService : IConfigurationService {
        readonly IConfiguration _configuration;
        readonly AppConfigApiInterface _api;
        public Settings Configuration {
            get {
                // Binds the section again on every read, returning a new Settings object;
                // GetRequiredSection throws if the section is absent.
                return _configuration.GetRequiredSection("Settings").Get<Settings>();
            }
        }

        public bool IsCheckingRemoteConfig { get; set; }

        public ConfigurationService(IConfiguration config, AppConfigApiInterface appConfigApi) {
            _configuration = config;
            _api = appConfigApi;
            Connectivity.ConnectivityChanged += (sender, e) => {
                if (e.NetworkAccess == NetworkAccess.Internet) {
                    GetRemoteConfig();
                }
            };
        }
        /// <summary>
        /// Returns false when offline or when anything throws. Returns true otherwise, even when
        /// the backend returns null and nothing is overridden.
        /// </summary>
        public async Task<bool> GetRemoteConfig() {
            string tag = $"{this}.GetRemoteConfig";
            try {
                if (Connectivity.NetworkAccess != NetworkAccess.Internet) {
                    return false;
                }
                IsCheckingRemoteConfig = true;
                AppConfigModel appConfig = await _api.GetConfig(AppInfo.PackageName, DeviceInfo.Platform.ToString());
                if (appConfig != null) {
                    CatalogConfig.Instance.OverrideConfig(appConfig.CatalogServiceBaseUrl);
                    // The search URL gets a version suffix appended, so a base of B becomes B/v4.
                    StoreConfig.Instance.OverrideConfig(appConfig.StoreInfoServiceBaseUrl, $"{appConfig.StoreSearchServiceBaseUrl}/v4");
                    // A null or empty product search base leaves the current static URL unchanged;
                    // otherwise the fixed search path is appended to the base.
                    if (!string.IsNullOrEmpty(appConfig.AaaSBaseUrl)) BarcodeSearch.Models.BarcodeSearchComponent.BaseAaasUrl = $"{appConfig.AaaSBaseUrl}/webservices/product/searchbyeanorname";
                }
                IsCheckingRemoteConfig = false;
            } catch (Exception ex) {
                Track.Exception(tag, ex);
                return false;
            }
            return true;
        }
    }
}
