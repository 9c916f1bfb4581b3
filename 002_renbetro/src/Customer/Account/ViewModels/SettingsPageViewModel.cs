/*
 * Backs the settings page's two switches, one for push notifications and one for location
 * geofences. Refresh reads the stored consents and the push SDK state into the switch properties,
 * both on appearing and whenever the app resumes. IsInitializing tells the page when a change came
 * from code rather than from the user. Each Change method asks for permission, writes the outcome
 * to storage and to the SDK or geofence manager, pushes the final state back to the switch and
 * logs an analytics event. The resume subscription stays in place until UnsubscribeEvents is
 * called.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using Real.AppAnalytics;
using renbetro.Base;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Resources.Strings;
using renbetro.Services.Notification;
using renbetro.Services.Storage;
using Shiny;
using Shiny.Locations;

namespace renbetro.Customer.Account.ViewModels;

public partial class SettingsPageViewModel : ViewModelBase
{
    private readonly IOneSignalService _oneSignalService;
    private readonly IStorageService _storageService;
    private readonly IGeofenceManager _geofenceManager;
    private readonly IJobManager _jobManager;

    /// <summary>
    /// Null while unsubscribed. The null check in SubscribeEvents keeps repeated OnAppearing calls
    /// from adding a second resume handler.
    /// </summary>
    private ISubscription<AppLifecycleEventResume> ResumeSub { get; set; }

    [ObservableProperty]
    private bool isNotificationActive;

    [ObservableProperty]
    private bool isGeofenceActive;

    [ObservableProperty]
    private bool isSwitchToggling;

    [ObservableProperty]
    private string oneSignalPlayerId;

    /// <summary>
    /// A plain auto-property with no change notification. It is true only while Refresh or
    /// SetSwitchState runs.
    /// </summary>
    public bool IsInitializing { get; set; }

    /// <summary>
    /// True only while OnResume is refreshing.
    /// </summary>
    public bool IsReturning { get; set; }

    public SettingsPageViewModel(IOneSignalService oneSignalService, IStorageService storageService, IGeofenceManager geofenceManager, IJobManager jobManager)
    {
        _oneSignalService = oneSignalService;
        _storageService = storageService;
        _geofenceManager = geofenceManager;
        _jobManager = jobManager;
    }

    public void OnAppearing()
    {
        SubscribeEvents();
        Refresh();
        Analytics.Instance.OnScreenView("SettingsPage", null);
    }

    public void SubscribeEvents()
    {
        if (ResumeSub == null)
            ResumeSub = MessageBus.Instance.Subscribe<AppLifecycleEventResume>(OnResume);
    }

    public void UnsubscribeEvents()
    {
        if (ResumeSub == null)
            return;

        MessageBus.Instance.UnSubscribe(ResumeSub);
        ResumeSub = null;
    }

    // back from the system settings: read the states again
    private void OnResume(AppLifecycleEventResume e)
    {
        IsReturning = true;
        Refresh();
        IsReturning = false;
    }

    private void Refresh()
    {
        var tag = $"{this}.Refresh";
        try
        {
            IsInitializing = true;
            // Notifications count as active only when the stored consent and the SDK's push flag
            // are both true.
            IsNotificationActive = _storageService.GetOneSignalConsent() && _oneSignalService.Instance.PushEnabled;
            IsGeofenceActive = _storageService.GetRadarConsent();
            // Null when the SDK has no subscription state yet; SuperUser then does nothing.
            OneSignalPlayerId = _oneSignalService.Instance.PushSubscriptionState?.userId;
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
        finally
        {
            IsInitializing = false;
        }
    }

    /// <param name="isActive">the state the switch showed before it was toggled</param>
    public async Task ChangeNotificationActive(bool isActive)
    {
        var tag = $"{this}.ChangeNotificationActive";
        try
        {
            IsSwitchToggling = true;
            ShowLoadingOverlay();

            // The argument is the switch's old state, so enable is its negation: toggling from
            // false gives enable = true.
            var enable = !isActive;
            if (enable)
            {
                // Consent is given to the SDK before the prompt, then set again below from the
                // outcome.
                _oneSignalService.Instance.PrivacyConsent = true;
                var permission = await _oneSignalService.Instance.PromptForPushNotificationsWithUserResponse();
                // A denied or undetermined permission turns enable back to false, so the switch
                // ends up off.
                enable = permission != OneSignalSDK.DotNet.Core.NotificationPermission.Denied
                         && permission != OneSignalSDK.DotNet.Core.NotificationPermission.NotDetermined;
            }

            // Storage, privacy consent and the push flag are all set to the same outcome,
            // including when the switch is turned off.
            _storageService.SetOneSignalConsent(enable);
            _oneSignalService.Instance.PrivacyConsent = enable;
            _oneSignalService.Instance.PushEnabled = enable;
            SetSwitchState(nameof(IsNotificationActive), () => IsNotificationActive = enable);
            OneSignalPlayerId = _oneSignalService.Instance.PushSubscriptionState?.userId;

            TrackConsent(enable ? CustomEvents.PushNotificationsEnabled : CustomEvents.PushNotificationsDisabled);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
        finally
        {
            HideLoadingOverlay();
        }
    }

    /// <param name="isActive">the state the switch showed before it was toggled</param>
    public async Task ChangeGeofenceActive(bool isActive)
    {
        var tag = $"{this}.ChangeGeofenceActive";
        try
        {
            IsSwitchToggling = true;
            ShowLoadingOverlay();

            var enable = !isActive;
            if (enable)
            {
                var access = await _geofenceManager.RequestAccess();
                // Any state other than Available keeps the switch off and shows a warning toast.
                if (access != AccessState.Available)
                {
                    enable = false;
                    Toast.MakeWarning((string)Application.Current.Resources["ViewsPermissionsPageWarningCheckPermissions"], CommunityToolkit.Maui.Core.ToastDuration.Long);
                }
                else
                {
                    // monitors the geofences near the device, as the weekly geofence job does
                    await _jobManager.Run("WeeklyGeofenceCallJobs");
                }
            }
            else
            {
                // Turning off stops all monitoring before the consent is stored as false.
                await _geofenceManager.StopAllMonitoring();
            }

            _storageService.SetRadarConsent(enable);
            SetSwitchState(nameof(IsGeofenceActive), () => IsGeofenceActive = enable);

            TrackConsent(enable ? CustomEvents.LocationEnabled : CustomEvents.LocationDisabled);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
        finally
        {
            HideLoadingOverlay();
        }
    }

    // the switches are bound one way: give them the state even when it didn't change, without their Toggled acting on it
    private void SetSwitchState(string propertyName, Action set)
    {
        // The change is raised again after set() for the case where the value was already equal
        // and the generated setter raised nothing. For example: the user turns the switch on,
        // permission is refused, and enable is false again.
        IsInitializing = true;
        try
        {
            set();
            OnPropertyChanged(propertyName);
        }
        finally
        {
            IsInitializing = false;
        }
    }

    /// <summary>
    /// The store key is added only when a store has been chosen; otherwise the event goes out with
    /// no properties.
    /// </summary>
    private void TrackConsent(string customEvent)
    {
        var properties = new Dictionary<string, string>();
        if (_storageService.MyStore != null)
            properties[CustomEventProperties.StoreBKZ] = _storageService.MyStore.Bkz;

        Analytics.Instance.OnCustomEvent(customEvent, properties);
    }

    [RelayCommand]
    private async Task SuperUser()
    {
        var tag = $"{this}.SuperUser";
        try
        {
            // There is nothing to copy until Refresh or a toggle has read a player id.
            if (string.IsNullOrEmpty(OneSignalPlayerId))
                return;

            await Clipboard.SetTextAsync(OneSignalPlayerId);
            Track.Info(tag, $"player id copied: {OneSignalPlayerId}");
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
