/*
 * Keeps app-wide services in step and turns deeplinks into Shell navigation. It reacts to
 * finished-launching and user-updated messages from a message bus and to push subscription
 * changes. It aligns the push SDK and the location permission with consent values held in storage,
 * and it forwards geofence transitions to the backend and to analytics. The constructor attaches
 * the handlers, so events flow in without explicit calls, while OnStartOrResume is called from
 * outside. Deeplink targets must be registered through RegisterDeeplinkUri before ProcessDeeplink
 * can match them, and _hasFinishedLaunching, set by the launch handler, holds back Android
 * navigation in OpenDeeplinkUri.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Events;
using renbetro.Resources.Strings;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using renbetro.Services.Configuration;
using renbetro.Services.Identity;
using renbetro.Services.Models;
using renbetro.Services.WeeklyOffers.Models;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;
using Real.AppAnalytics;
using Shiny;
using Shiny.Locations;
using Shiny.Jobs;
using System.Linq;
using renbetro.Services.CouponCenter;
using renbetro.Services.Notification;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using Category = renbetro.Services.WeeklyOffers.Models.Category;
using GeofenceRegion = Shiny.Locations.GeofenceRegion;
using GeofenceState = VelreVel.AppBackend.Model.GeofenceState;

namespace renbetro.Services.Manager;

public class ServiceManager : IServiceManager
{
    #region Internal Properties

    IAppUserService _appUserService;
    IConfigurationService _configurationService;
    ICouponCenterService _couponCenterService;
    IOneSignalService _oneSignalService;
    IStorageService _storageService;
    IStoreUpdateService _storeUpdateService;

    IGeofenceManager _geofenceManager;
    IJobManager _jobManager;

    /// <summary>
    /// Backend API clients used directly, for sending geofence events, listing geofences and
    /// activating coupon campaigns.
    /// </summary>
    GeofenceApiInterface _geofenceApi;
    CouponApiInterface _couponApi;
    
    /// <summary>
    /// Maps lower-cased target names to registered URI strings. It is created lazily on the first
    /// registration, so the lookup methods treat null as nothing registered.
    /// </summary>
    Dictionary<string, string> _registeredUris;
    /// <summary>
    /// Becomes true when the finished-launching message arrives and is never reset in this class;
    /// OpenDeeplinkUri polls it on Android before navigating.
    /// </summary>
    bool _hasFinishedLaunching;
    #endregion

    #region Lifecycle

    public ServiceManager(IAppUserService appUserService,
        IConfigurationService configurationService,
        ICouponCenterService couponCenterService,
        IOneSignalService oneSignalService,
        IStorageService storageService,
        IStoreUpdateService storeUpdateService,
        IGeofenceManager geofenceManager,
        IJobManager jobManager,
        GeofenceApiInterface geofenceApi,
        CouponApiInterface couponApi)
    {
        _appUserService = appUserService;
        _configurationService = configurationService;
        _couponCenterService = couponCenterService;
        _oneSignalService = oneSignalService;
        _storageService = storageService;
        _storeUpdateService = storeUpdateService;
        
        _geofenceManager = geofenceManager;
        _jobManager = jobManager;
        _geofenceApi = geofenceApi;
        _couponApi = couponApi;

        _hasFinishedLaunching = false;

        // The subscription handles are kept in the fields declared next to each handler below.
        AppFinishedLaunchingSub = MessageBus.Instance.Subscribe<AppLifecycleEventFinishedLaunching>(OnAppLifecycleEventFinishedLaunch);
        AppUserUpdatedSub = MessageBus.Instance.Subscribe<AppUserUpdatedEvent>(OnAppUserUpdated);

        // Push subscription changes, such as the SDK receiving a user id, go to the same player-id
        // linking used by the launch and user-update handlers.
        _oneSignalService.Instance.PushSubscriptionStateChanged += OnPushSubscriptionStateChanged;
    }
    
    /// <summary>
    /// Realigns the push SDK with stored consent when they disagree, and on the first launch of a
    /// new build starts the job registered under the given name right away.
    /// </summary>
    public void OnStartOrResume()
    {
        // The tag joins the instance's ToString (the type name, since ToString is not overridden
        // here) with the method name, so log entries show where they came from.
        string tag = this + ".OnStartOrResume";
        try
        {
            // RecoverOneSignal only acts when stored consent is true, so a mismatch where consent
            // was withdrawn but the SDK is still enabled is left as it is.
            if (!IsOneSignalConsentValid())
            {
                RecoverOneSignal();
            }

            if (VersionTracking.IsFirstLaunchForCurrentBuild)
            {
                _jobManager.Run("WeeklyGeofenceCallJobs");
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    #endregion

    #region Message Event Handling
    
    private ISubscription<AppLifecycleEventFinishedLaunching> AppFinishedLaunchingSub;
    /// <summary>
    /// Runs once launching is done: marks the flag, repairs location consent when it does not
    /// match, links the push player id to the app user and logs the geofence regions being
    /// monitored.
    /// </summary>
    private void OnAppLifecycleEventFinishedLaunch(AppLifecycleEventFinishedLaunching e)
    {
        string tag = this + ".OnAppLifecycleEventFinishedLaunch";
        try
        {
            // Set first, so deeplink timers waiting in OpenDeeplinkUri can proceed even if a later
            // step throws.
            _hasFinishedLaunching = true;

            if (!IsLocationConsentValid())
            {
                RecoverLocation();
            }
                
            // Player-id linking: with no local user, the user is looked up by player id; otherwise
            // the existing user record gets the current player id and is saved. The same block is
            // repeated in OnAppUserUpdated and OnPushSubscriptionStateChanged.
            if(_oneSignalService.Instance.PushSubscriptionState != null && !string.IsNullOrEmpty(_oneSignalService.Instance.PushSubscriptionState.userId))
            {
                if (_appUserService.Data == null)
                {
                    _appUserService.GetViaOneSignalPlayerId(_oneSignalService.Instance.PushSubscriptionState.userId);
                }
                else
                {
                    _appUserService.Data.OneSignalPlayerId = _oneSignalService.Instance.PushSubscriptionState.userId;
                    _appUserService.SaveChanges();
                }
            }
            
            // Builds a label with one identifier per line, e.g. regions A and B give "A\r\nB\r\n".
            // With no regions the label stays empty, and a null list also prints a blank count.
            IList<GeofenceRegion> savedGeofences = _geofenceManager.GetMonitorRegions();
            string geofenceLabel = "";
            if (savedGeofences != null && savedGeofences.Any())
            {
                foreach (GeofenceRegion region in savedGeofences)
                {
                    geofenceLabel += region.Identifier + "\r\n";
                }
            }
            
            Track.Info(tag, $"Geofences Montiored: {savedGeofences?.Count()}\r\n{geofenceLabel}");
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
        
    }


    private ISubscription<AppUserUpdatedEvent> AppUserUpdatedSub;

    /// <summary>
    /// On a new user or a logout, relinks the push player id. On any update, passes the current
    /// user id to analytics and sends the pending initial-store event if its flag is stored.
    /// </summary>
    private void OnAppUserUpdated(AppUserUpdatedEvent e)
    {
        string tag = this + ".OnAppUserUpdated";
        try
        {
            if (e.IsNewUser || e.IsLogout)
            {
                if(_oneSignalService.Instance.PushSubscriptionState != null && !string.IsNullOrEmpty(_oneSignalService.Instance.PushSubscriptionState.userId))
                {
                    if (_appUserService.Data == null)
                    {
                        _appUserService.GetViaOneSignalPlayerId(_oneSignalService.Instance.PushSubscriptionState.userId);
                    }
                    else
                    {
                        _appUserService.Data.OneSignalPlayerId = _oneSignalService.Instance.PushSubscriptionState.userId;
                        _appUserService.SaveChanges();
                    }
                }
            }

            if (_appUserService.Data != null)
            {
                Analytics.Instance.SetAppUserId(_appUserService.Data.Id);
            }

            string initialStoreCustomEventFlag = _storageService.LocalDrive.LoadGeneralItem(CustomEvents.InitialStoreSelected);
            // Any non-empty stored value counts as pending. The flag is deleted after the event is
            // sent, so it fires once. It stays in place while MyStore is null, so a later user
            // update can still send it.
            if (!String.IsNullOrEmpty(initialStoreCustomEventFlag) && _storageService.MyStore != null)
            {
                Dictionary<string, string> props = new()
                {
                    { CustomEventProperties.StoreBKZ, _storageService.MyStore.Bkz }
                };
                Analytics.Instance.OnCustomEvent(CustomEvents.InitialStoreSelected, props);
                _storageService.LocalDrive.DeleteGeneralItem(CustomEvents.InitialStoreSelected);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
    #endregion
    
    #region Easy Access Methods to Configuration
    /// <summary>
    /// Onboarding counts as complete only when the stored value is exactly "true" (case-sensitive);
    /// a missing value or a storage error gives false.
    /// </summary>
    public bool IsOnBoardingComplete()
    {
        string tag = this + ".IsOnBoardingComplete";
        try
        {
            string value = _storageService.LocalDrive.LoadGeneralItem("onboarding_completed");
            if (!string.IsNullOrEmpty(value) && value.Equals("true"))
            {
                return true;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    /// <summary>
    /// Persists the flag read by IsOnBoardingComplete; if saving fails, the error is logged and the
    /// flag stays unset.
    /// </summary>
    public void SetOnBoardingComplete()
    {
        string tag = this + ".SetOnBoardingComplete";
        try
        {
            _storageService.LocalDrive.SaveGeneralItem("onboarding_completed", "true");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    #endregion

    #region OneSignal

    /// <summary>
    /// Returns true only when stored consent, PrivacyConsent and PushEnabled all agree, either all
    /// true or all false. Any mixed state, e.g. consent true but PushEnabled false, returns false,
    /// and OnStartOrResume then calls RecoverOneSignal.
    /// </summary>
    public bool IsOneSignalConsentValid()
    {
        string tag = this + ".ValidateOneSignalConsentStatus";
        try
        {
            bool consentGiven = _storageService.GetOneSignalConsent();
            Track.Info(tag, $"Consent given: {consentGiven}");

            if (consentGiven && _oneSignalService.Instance.PrivacyConsent && _oneSignalService.Instance.PushEnabled)
            {
                Track.Success(tag, "SDK Status and Consent match.");
                return true;
            }
            else if (!consentGiven && !_oneSignalService.Instance.PrivacyConsent && !_oneSignalService.Instance.PushEnabled)
            {
                Track.Success(tag, "SDK Status and Consent match.");
                return true;
            }
            
            Track.Failed(tag, "SDK Status and Consent do not match.");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }

        return false;
    }

    /// <summary>
    /// When stored consent is true, turns on the SDK's privacy consent and push and then reruns
    /// player-id linking. When consent is false it returns at once and changes nothing.
    /// </summary>
    void RecoverOneSignal()
    {
        string tag = this + ".RecoverOneSignal";
        try
        {
            bool consentGiven = _storageService.GetOneSignalConsent();
            if (!consentGiven)
            {
                return;
            }
            
            if (!_oneSignalService.Instance.PrivacyConsent)
            {
                _oneSignalService.Instance.PrivacyConsent = true;
            }

            if (!_oneSignalService.Instance.PushEnabled)
            {
                _oneSignalService.Instance.PushEnabled = true;
            }
            
            // Called directly, so linking runs now with the current subscription state instead of
            // only on a later change event.
            OnPushSubscriptionStateChanged(this, _oneSignalService.Instance.PushSubscriptionState);
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Being async void, callers cannot await it or see when it finishes; errors from SendTag are
    /// caught and logged here instead of reaching the caller.
    /// </summary>
    public async void SetOneSignalTag(string key, string value)
    {
        string tag = this + ".SetOneSignalTag";
        try
        {
            await _oneSignalService.Instance.SendTag(key, value);
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Link PlayerId from OneSignal with Server User on registration
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="state"></param>
    private void OnPushSubscriptionStateChanged(object sender, OneSignalSDK.DotNet.Core.PushSubscriptionState state)
    {
        string tag = this + ".OnPushSubscriptionStateChanged";
        try
        {
            // Reads the SDK's current PushSubscriptionState, and linking runs only when it holds a
            // non-empty user id.
            if(_oneSignalService.Instance.PushSubscriptionState != null && !string.IsNullOrEmpty(_oneSignalService.Instance.PushSubscriptionState.userId))
            {
                if (_appUserService.Data == null)
                {
                    _appUserService.GetViaOneSignalPlayerId(_oneSignalService.Instance.PushSubscriptionState.userId);
                }
                else
                {
                    _appUserService.Data.OneSignalPlayerId = _oneSignalService.Instance.PushSubscriptionState.userId;
                    _appUserService.SaveChanges();
                }
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    #endregion

    #region Radar

    /// <summary>
    /// Compares stored location consent with the always-on location permission. Before onboarding
    /// finishes it reports a match, so nothing is recovered. During the first launch of a new build
    /// it reports a mismatch, so RecoverLocation runs from the launch handler. Otherwise, granted
    /// with consent, or not granted without consent, counts as a match.
    /// </summary>
    public bool IsLocationConsentValid()
    {
        string tag = this + ".IsLocationConsentValid";
        try
        {
            if (!IsOnBoardingComplete())
            {
                return true;
            }

            bool consentGiven = _storageService.GetRadarConsent();
            Track.Info(tag, $"Consent given: {consentGiven}");

            if (VersionTracking.IsFirstLaunchForCurrentBuild)
            {
                return false;
            }
                
            // Task.Run with .Result blocks the caller until the check completes; running it on the
            // thread pool keeps the awaited continuation off the blocked thread.
            PermissionStatus status = Task.Run(() => Permissions.CheckStatusAsync<Permissions.LocationAlways>()).Result;
            if (status == PermissionStatus.Granted && consentGiven)
            {
                Track.Info(tag, "System Status and Consent match");
                return true;
            }

            if (status != PermissionStatus.Granted && !consentGiven)
            {
                Track.Info(tag, "System Status and Consent match");
                return true;
            }
            
            Track.Info(tag, "System Status and Consent do not match");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }

        return false;
    }

    void RecoverLocation()
    {
        string tag = this + ".IsRadarConsentValid";
        try
        {
            // Requests access through the geofence manager and blocks for the result. Any state
            // other than Available clears stored consent, so a later check can match a denied
            // permission with false consent. Granted access leaves consent unchanged.
            AccessState permission =  Task.Run(() => _geofenceManager.RequestAccess()).Result;
            if (permission != AccessState.Available)
            {
                _storageService.SetRadarConsent(false);
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Sends an entered event to the backend with the current user id, which is null when no user
    /// is loaded, and records an analytics event holding the region identifier.
    /// </summary>
    public void OnGeofenceEntered(string regionIdentifier, string geofenceId)
    {
        string tag = this + ".OnGeofenceEntered";
        try
        {
            Track.Event(tag, $"Entered: {geofenceId}");
            _geofenceApi.SendGeofenceEvent(_appUserService.Data?.Id, geofenceId, GeofenceState.Entered);
            
            Analytics.Instance.OnCustomEvent(CustomEvents.GeofenceEntered, new Dictionary<string, string>
            {
                {CustomEventProperties.GeofenceRegionIdentifier, regionIdentifier}
            });
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Works like OnGeofenceEntered but with the Exited state and the exited analytics event.
    /// </summary>
    public void OnGeofenceExited(string regionIdentifier, string geofenceId)
    {
        string tag = this + ".OnGeofenceExited";
        try
        {
            Track.Event(tag, $"Exited: {geofenceId}");
            _geofenceApi.SendGeofenceEvent(_appUserService.Data?.Id, geofenceId, GeofenceState.Exited);
            
            Analytics.Instance.OnCustomEvent(CustomEvents.GeofenceExited, new Dictionary<string, string>
            {
                {CustomEventProperties.GeofenceRegionIdentifier, regionIdentifier}
            });
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Works like OnGeofenceEntered but with the Linger state and the lingered analytics event.
    /// </summary>
    public void OnGeofenceLingered(string regionIdentifier, string geofenceId)
    {
        string tag = this + ".OnGeofenceLingered";
        try
        {
            Track.Event(tag, $"Lingered: {geofenceId}");
            _geofenceApi.SendGeofenceEvent(_appUserService.Data?.Id, geofenceId, GeofenceState.Linger);
            
            Analytics.Instance.OnCustomEvent(CustomEvents.GeofenceLingered, new Dictionary<string, string>
            {
                {CustomEventProperties.GeofenceRegionIdentifier, regionIdentifier}
            });
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Fetches the backend geofences by blocking on the API call. On failure it returns null, not
    /// an empty sequence, so callers must check for null.
    /// </summary>
    public IEnumerable<VelreVel.AppBackend.Model.GeofenceRegion> GetAllGeofences()
    {
        string tag = this + ".GetAllGeofences";
        try
        {
            return Task.Run(() => _geofenceApi.GetGeofences()).Result;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }
    #endregion

    #region Background Tasks

    private void AndroidJobHandler()
    {
        string tag = this + ".AndroidJobHandler";
    }
    #endregion

    #region Deeplink Handling

    /// <summary>
    /// Builds an AppLinkEntry from the item with a bundled thumbnail image and three fixed
    /// KeyValues keys. It has no try/catch, so a null item throws to the caller.
    /// </summary>
    public AppLinkEntry GetAppLink(DeepLinkItem deepLinkItem)
    {
        return new AppLinkEntry
        {
            Title = deepLinkItem.Title,
            Description = deepLinkItem.Description,
            AppLinkUri = deepLinkItem.AppLinkUri,
            IsLinkActive = deepLinkItem.IsLinkActive,
            Thumbnail = ImageSource.FromFile("real_app_logo.png"),
            KeyValues =
            {
                { "contentType", deepLinkItem.KeyValuesContentType },
                { "appName", deepLinkItem.KeyValuesAppName },
                { "companyName", deepLinkItem.KeyValuesCompanyName }
            }
        };
    }

    /// <summary>
    /// Processes the Deeplink and directs the app to the correct page
    /// </summary>
    /// <param name="uri"></param>
    public void ProcessDeeplink(string uri)
    {
        string tag = this + ".ProcessDeeplink";
        try
        {
            Track.Info(tag, "Received Uri: " + uri);

            // A registered URI, compared without its query, is mapped back to its target name plus
            // query; navigation is posted to the main thread.
            if (IsDeeplinkUriRegistered(uri))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    NavigateToDeepLink(GetDeeplinkTargetByUri(uri));
                });
            }
            #region Old Category Deeplinks
            else if (uri.StartsWith(GetDeeplinkUriByTarget("Offers")) && uri.Contains('#'))
            {
                // Handles legacy category links: a URI that starts with the registered Offers URI
                // and contains '#' is matched by its last fragment. The anchor keeps the '#', e.g.
                // "...#drinks" gives "#drinks", so category Anchor values must include it. If
                // Offers is not registered, the lookup returns null, StartsWith throws and the
                // catch logs it.
                int lastIndexOf = uri.LastIndexOf('#');
                string anchor = uri.Substring(lastIndexOf);

                if (_storageService.AllOffersCategories != null && _storageService.AllOffersCategories.Any())
                {
                    Category matchedCategory = _storageService.AllOffersCategories.Where(c => c.Anchor != null && c.Anchor.Equals(anchor)).FirstOrDefault();
                    if (matchedCategory != null)
                    {
                        // NavigateToDeepLink posts its own work to the main thread, so this branch
                        // calls it directly.
                        NavigateToDeepLink($"offers/{matchedCategory.Id}");
                    }
                }
            }
            #endregion
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Keys are lower-cased, so targets that differ only in case collide; the first registration
    /// wins and later ones are ignored. If one URI is registered under several targets, reverse
    /// lookup returns whichever entry the dictionary lists first.
    /// </summary>
    public void RegisterDeeplinkUri(string target, string uri)
    {
        string tag = this + ".RegisterDeeplinkUri";
        try
        {
            if (_registeredUris == null)
            {
                _registeredUris = new Dictionary<string, string>();
            }

            if (_registeredUris.ContainsKey(target.ToLower()))
            {
                return;
            }
            
            _registeredUris.Add(target.ToLower(), uri);
            
            Track.Event(tag, $"Registered Deeplink: [{target}] {uri}");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    public bool IsDeeplinkUriRegistered(string uri)
    {
        string tag = this + ".IsDeeplinkUriRegistered";
        try
        {
            if (_registeredUris == null)
            {
                return false;
            }

            string tmpUrl = "";
            Uri u = new Uri(uri);
            if (string.IsNullOrEmpty(u.Query))
            {
                tmpUrl = uri;
            }
            else
            {
                tmpUrl = uri.Replace(u.Query, "");
            }
            
            return _registeredUris.ContainsValue(tmpUrl);
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    /// <summary>
    /// A target that was never registered makes the indexer throw KeyNotFoundException, which is
    /// logged and turned into null.
    /// </summary>
    public string GetDeeplinkUriByTarget(string target)
    {
        string tag = this + ".GetDeeplinkUriByTarget";
        try
        {
            if (_registeredUris == null)
            {
                return null;
            }
            
            return _registeredUris[target.ToLower()];
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }

        return null;
    }

    public string GetDeeplinkTargetByUri(string uri)
    {
        string tag = this + ".GetDeeplinkTargetByUri";
        try
        {
            if (_registeredUris == null)
            {
                return null;
            }

            string tmpUrl = "";
            Uri u = new Uri(uri);
            if (string.IsNullOrEmpty(u.Query))
            {
                tmpUrl = uri;
            }
            else
            {
                tmpUrl = uri.Replace(u.Query, "");
            }
            
            return _registeredUris.Where(entry => entry.Value.Equals(tmpUrl)).First().Key + u.Query;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }

        return null;
    }

    /// <summary>
    /// If nothing was registered yet, the null dictionary throws and the exception is only logged.
    /// </summary>
    public void RemoveDeeplinkUri(string target)
    {
        string tag = this + ".RemoveDeeplinkUri";
        try
        {
            _registeredUris.Remove(target.ToLower());
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Handles only URIs that start with the custom scheme prefix and ignores other strings. The
    /// rest of the URI becomes the target, e.g. the prefix followed by "offers/?pageNumber=2"
    /// becomes "offers?pageNumber=2".
    /// </summary>
    public void OpenDeeplinkUri(string uri)
    {
        string tag = this + ".OpenDeeplinkUri";
        try
        {
            if (uri.StartsWith("real://"))
            {
                string target = uri.Replace("real://", "").Replace("/?", "?").TrimEnd('/');

                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    // On Android, navigation waits for launching to finish. The timer fires every
                    // second and returns true to keep ticking until _hasFinishedLaunching is set,
                    // then navigates once and returns false to stop. Other platforms navigate at
                    // once.
                    Dispatcher.GetForCurrentThread().StartTimer(TimeSpan.FromSeconds(1), () =>
                    {
                        if (!_hasFinishedLaunching)
                            return true; 
                        
                        NavigateToDeepLink(target);
                        return false;
                    });
                }
                else
                {
                    NavigateToDeepLink(target);
                }
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Maps a target to a Shell route by its prefix, or for offers by substring. The checks are
    /// case-insensitive except the whatsappoffers rewrite and the coupon campaign parsing, which
    /// use the original casing. A target matching none of the branches is logged and navigates
    /// nowhere.
    /// </summary>
    private void NavigateToDeepLink(string target)
    {
        string tag = this + ".NavigateToDeepLink";
        try
        {
            if (string.IsNullOrEmpty(target))
            {
                Track.Warning(tag, "Target parameter is empty");
                return;
            }

            // Turns "whatsappoffers..." into "offers..." so it takes the offers branch. Replace is
            // case-sensitive, so a prefix in other casing passes the check but stays unchanged.
            if (target.ToLower().StartsWith("whatsappoffers"))
            {
                target = target.Replace("whatsappoffers", "offers");
            }

            Track.Event(tag, "Navigate to: " + target);

            // Navigation runs on the main thread, which Shell requires. The lambda has its own
            // try/catch because exceptions inside the async lambda would not reach the outer
            // catch.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (target.ToLower().StartsWith("homepage"))
                    {
                        Analytics.Instance.OnNavigateTo("DashboardPage");
                        await Shell.Current.GoToAsync("//DashboardPage");
                    }
                    #region Barcode Scanner Deeplink
                    else if (target.ToLower().StartsWith("barcode"))
                    {
                        // Camera permission is requested on Android whenever it is not granted,
                        // but on iOS only while its status is still Unknown.
                        PermissionStatus cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

                        if (cameraStatus != PermissionStatus.Granted && DeviceInfo.Platform == DevicePlatform.Android)
                        {
                            cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
                        }

                        if (cameraStatus != PermissionStatus.Granted && DeviceInfo.Platform == DevicePlatform.iOS && cameraStatus == PermissionStatus.Unknown)
                        {
                            cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
                        }

                        if (cameraStatus == PermissionStatus.Granted)
                        {
                            return;
                        }
                    }
                    #endregion
                    #region Offers Deeplink
                    else if (target.ToLower().Contains("offers") && !_storeUpdateService.StoreWithoutOffers(_storageService.MyStore.Bkz))
                    {
                        // Reached only when the target contains "offers" and StoreWithoutOffers
                        // returns false for MyStore.Bkz; a null MyStore throws before this point
                        // and the inner catch logs it. A plain "offers" target opens the offers
                        // index.
                        if (target.ToLower().Equals("offers"))
                        {
                            // navigate to index.
                            Analytics.Instance.OnNavigateTo("WeeklyOffersPage");
                            await Shell.Current.GoToAsync("//WeeklyOffersPage", true);
                        }
                        else if (target.ToLower().StartsWith("offers/"))
                        {
                            // navigate to category
                            string uriArgs = target.Split('/')[1];

                            // uriArgs is the second path segment: "offers/12" gives "12", sent as
                            // categoryId=12, while "offers/?pageNumber=2" gives "?pageNumber=2",
                            // appended to the route as its query. This prefix check is
                            // case-sensitive.
                            if(uriArgs.StartsWith("?pageNumber"))
                            {
                                Track.Info(tag, "Offers Query: " + uriArgs);
                                Analytics.Instance.OnNavigateTo("WeeklyOffersPage");
                                await Shell.Current.GoToAsync("//WeeklyOffersPage" + uriArgs, true);
                            }
                            else
                            {
                                Analytics.Instance.OnNavigateTo("WeeklyOffersPage");
                                await Shell.Current.GoToAsync("//WeeklyOffersPage?categoryId=" + uriArgs, true);
                            }
                        }
                        else if (target.ToLower().Contains("?pagenumber"))
                        {
                            // get query params from URL.
                            string query = target.Replace("offers", "");
                            // Reached for targets like "offers?pageNumber=2" from
                            // GetDeeplinkTargetByUri. Removing "offers" leaves "?pageNumber=2" as
                            // the route query; Replace removes every occurrence and is
                            // case-sensitive.
                            Track.Info(tag, "Offers Query: " + query);
                            Analytics.Instance.OnNavigateTo("WeeklyOffersPage");
                            await Shell.Current.GoToAsync("//WeeklyOffersPage" + query, true);
                        }
                        else if (target.ToLower().Contains("utm_campaign=hz-whatsapp"))
                        {
                            // get query params from URL.
                            string query = target.Replace("offers", "");
                            // Passes the query through the same way for WhatsApp campaign links,
                            // whose rewritten target starts with "offers".
                            Track.Info(tag, "Offers Query: " + query);
                            Analytics.Instance.OnNavigateTo("WeeklyOffersPage");
                            await Shell.Current.GoToAsync("//WeeklyOffersPage" + query, true);
                        }
                    }
                    #endregion
                    #region Coupons Deeplink
                    else if (target.ToLower().StartsWith("coupons"))
                    {
                        // Campaign links look like "coupons?c=ABC", and removing the literal
                        // prefix leaves "ABC". The Contains check is case-sensitive, and any
                        // further parameters stay part of the id.
                        if (target.Contains("?c="))
                        {
                            string campaignId = target.Replace("coupons?c=", "");
                            if (!String.IsNullOrWhiteSpace(campaignId))
                            {
                                Track.Info(tag, $"Coupon Campaign: {campaignId}");
                                Dictionary<string, string> props = new()
                                {
                                    { CustomEventProperties.CampaignId, campaignId }
                                };
                                Analytics.Instance.OnCustomEvent(CustomEvents.CouponCenterUniversalLinkActivation, props);

                                if (_appUserService.Data == null)
                                {
                                    // With no user loaded yet, a timer polls every 500 ms until a
                                    // user appears, then activates the campaign and refreshes
                                    // coupons once. ActivateCoupon is not awaited in this
                                    // synchronous callback; Thread.Sleep pauses the dispatcher
                                    // thread for 500 ms before CheckCoupons runs.
                                    Dispatcher.GetForCurrentThread().StartTimer(TimeSpan.FromMilliseconds(500), () =>
                                    {
                                        if (_appUserService.Data == null)
                                        {
                                            return true;
                                        }

                                        _couponApi.ActivateCoupon(_appUserService.Data.Id, campaignId);
                                        Thread.Sleep(500);
                                        _couponCenterService.CheckCoupons();
                                        return false;
                                    });
                                }
                                else
                                {
                                    // With a user present, activation completes before coupons are
                                    // rechecked.
                                    await _couponApi.ActivateCoupon(_appUserService.Data.Id, campaignId);
                                    _couponCenterService.CheckCoupons();
                                }

                            }
                        }
                        else
                        {
                            // A coupons target without a campaign opens the coupon center on top
                            // of the dashboard route.
                            Analytics.Instance.OnNavigateTo("CouponCenterPage");
                            await Shell.Current.GoToAsync("//DashboardPage/CouponCenterPage");
                        }
                    }
                    #endregion
                    #region Generic Deeplink
                    else if (target.ToLower().StartsWith("language"))
                    {
                        // The language and settings pages are likewise pushed on top of the
                        // dashboard route.
                        Analytics.Instance.OnNavigateTo("LangSwitcherPage");
                        await Shell.Current.GoToAsync("//DashboardPage/LangSwitcherPage");
                    }
                    else if (target.ToLower().StartsWith("settings"))
                    {
                        Analytics.Instance.OnNavigateTo("SettingsPage");
                        await Shell.Current.GoToAsync("//DashboardPage/SettingsPage");
                    }
                    #endregion
                }
                
                catch (Exception e)
                {
                    Track.Exception(tag, e);
                }
            });

        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    #endregion
}
