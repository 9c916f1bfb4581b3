/*
 * Declares the app's coordination: start and resume handling, onboarding state, OneSignal tags,
 * location consent, geofence enter, exit and linger callbacks by region identifier and geofence
 * id, and deeplink registration, lookup and opening.
 */
namespace renbetro.Services.Manager;

public interface IServiceManager
{
    void OnStartOrResume();

    bool IsOnBoardingComplete();

    void SetOnBoardingComplete();

    void SetOneSignalTag(string key, string value);

    bool IsLocationConsentValid();

    void OnGeofenceEntered(string regionIdentifier, string geofenceId);

    void OnGeofenceExited(string regionIdentifier, string geofenceId);

    void OnGeofenceLingered(string regionIdentifier, string geofenceId);

    IEnumerable<VelreVel.AppBackend.Model.GeofenceRegion> GetAllGeofences();

    void ProcessDeeplink(string uri);

    void RegisterDeeplinkUri(string target, string uri);

    string GetDeeplinkUriByTarget(string target);

    void OpenDeeplinkUri(string uri);
}
