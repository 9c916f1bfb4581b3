/*
 * Exposes the push SDK instance used for consent, permission and subscription state.
 */
using OneSignalSDK.DotNet.Core;

namespace renbetro.Services.Notification
{
    public interface IOneSignalService
    {
        OneSignalSDKInternal Instance { get; }
    }
}
