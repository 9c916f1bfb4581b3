/*
 * Configures the shared OneSignal SDK default instance when the service is constructed: verbose
 * logging, no alert dialogs, privacy consent required, start-up with the configured app id, then
 * location sharing off.
 */
using renbetro.Services.Configuration;
using OneSignalSDK.DotNet;
using OneSignalSDK.DotNet.Core;

namespace renbetro.Services.Notification
{
    public class OneSignalService : IOneSignalService
    {
        /// <summary>
        /// Exposes the same SDK default object the constructor configured, so callers get these
        /// settings.
        /// </summary>
        public OneSignalSDKInternal Instance => OneSignalSDK.DotNet.OneSignal.Default;
        //Initializers
        public OneSignalService(IConfigurationService config)
        {
            OneSignalSDK.DotNet.OneSignal.Default.LogLevel = LogLevel.VERBOSE;
            OneSignalSDK.DotNet.OneSignal.Default.AlertLevel = LogLevel.NONE;

            OneSignalSDK.DotNet.OneSignal.Default.RequiresPrivacyConsent = true;

            //OneSignal Initialization
            OneSignalSDK.DotNet.OneSignal.Default.Initialize(config.Configuration.OneSignal.AppId);

            OneSignalSDK.DotNet.OneSignal.Default.ShareLocation = false;
        }


    }
}
