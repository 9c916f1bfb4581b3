/*
 * Backs the permissions page that appears both during onboarding and from within the app. One
 * command asks for push notification and location permission in a single flow, stores the
 * resulting consents, navigates on and reports the outcome to analytics. The IsOnboarding flag
 * decides navigation throughout. During onboarding, pages are pushed onto the NavigationPage that
 * is the application's main page; otherwise Shell navigation is used and this page is treated as a
 * modal. The other commands open the privacy policy and the settings page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using renbetro.Base;
using renbetro.Base.ViewModels;
using renbetro.Customer.Account.ViewModels;
using renbetro.Customer.Account.Views;
using renbetro.Services.Configuration;
using renbetro.Services.Notification;
using AppAnalytics = Real.AppAnalytics;

namespace renbetro.Features.OnBoarding.ViewModels;

public partial class PermissionsPageViewModel : ViewModelBase
{
    private readonly IConfigurationService _configurationService;
    private readonly IOneSignalService _oneSignalService;
    private readonly IStorageService _storageService;
    private readonly Shiny.Locations.IGeofenceManager _geofenceManager;

    /// <summary>
    /// Chooses between onboarding NavigationPage navigation and Shell navigation; the commands read
    /// it through the generated IsOnboarding property.
    /// </summary>
    [ObservableProperty]
    private bool isOnboarding;

    public PermissionsPageViewModel(
        IConfigurationService configurationService,
        IOneSignalService oneSignalService,
        IStorageService storageService,
        Shiny.Locations.IGeofenceManager geofenceManager)
    {
        _configurationService = configurationService;
        _oneSignalService = oneSignalService;
        _storageService = storageService;
        _geofenceManager = geofenceManager;
        Initialize();
    }

    #region Commands
    /// <summary>
    /// Generates AcceptAllConsentsCommand. Push consent is handled first and location second, so
    /// the notification prompt comes before the location choice.
    /// </summary>
    [RelayCommand]
    private async Task AcceptAllConsents()
    {
        string logTag = $"{this}.AcceptAllConsentsCommandAction";
        try
        {
            // The overlay is not hidden in this method; OnDisappearing hides it once the page goes
            // away.
            ShowLoadingOverlay();

            _oneSignalService.Instance.PrivacyConsent = true; // User must consent privacy
            var oneSignalState = await _oneSignalService.Instance.PromptForPushNotificationsWithUserResponse(); // Prompts the user for notification permissions. .. This is a special case because user notifications also provide a unique callback when the user responds to the prompt which is helpful for custom workflows around push.
            Track.Info(logTag, $"OneSignal State: {oneSignalState}");

            // Push consent is stored only for a determined, non-denied answer. A denial or an
            // undetermined result leaves any earlier stored value unchanged rather than setting it
            // to false.
            if (oneSignalState != OneSignalSDK.DotNet.Core.NotificationPermission.NotDetermined && oneSignalState != OneSignalSDK.DotNet.Core.NotificationPermission.Denied)
            {
                _storageService.SetOneSignalConsent(true);
                _oneSignalService.Instance.PushEnabled = true;
            }

            // Stays Unknown only if no branch below sets it; it is used only for logging.
            PermissionStatus status = PermissionStatus.Unknown;
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Android offers three choices whose texts are read from the app's resources:
                // always, only while in use, or disable.
                var titleAlwaysPermit = (string)Application.Current.Resources["ViewsPermissionsPageActionSheetLocationAlwaysTitle"];
                var okAlways = (string)Application.Current.Resources["ViewsPermissionsPageActionSheetLocationAlwaysOptionAlways"];
                var okWhenInUse = (string)Application.Current.Resources["ViewsPermissionsPageActionSheetLocationAlwaysOptionWhenInUse"];
                var cancelStr = (string)Application.Current.Resources["ViewsPermissionsPageActionSheetLocationAlwaysOptionDisable"];

                var arr = new List<string>();
                arr.Add(okAlways);
                arr.Add(okWhenInUse);
                arr.Add(cancelStr);

                // During onboarding the sheet is shown on the application's main page; otherwise
                // it is shown on the Shell's current page.
                Page CurrentMainPage = IsOnboarding ? Application.Current.MainPage : Shell.Current.CurrentPage;
                // The sheet has no cancel or destructive button. The choice comes back as its
                // display text and is matched by string below, so any result that matches neither
                // option text falls to the disable branch.
                var okOrCancel = await CurrentMainPage.DisplayActionSheet(titleAlwaysPermit, null, null, arr.ToArray());
                if (string.Equals(okOrCancel, okAlways))
                {
                    // Radar consent is saved as true before the OS permission is asked, so it
                    // stays true even if the user then denies the location permission.
                    _storageService.SetRadarConsent(true);
                    status = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                    Track.Info(logTag, $"Location Permission: {status}");

                    if (status != PermissionStatus.Granted)
                    {
                        status = await Permissions.RequestAsync<Permissions.LocationAlways>();
                        if (status != PermissionStatus.Granted)
                        {
                            // A denial only produces a warning toast; the flow continues and still
                            // navigates on.
                            Toast.MakeWarning((string)Application.Current.Resources["ViewsPermissionsPageWarningCheckPermissions"], CommunityToolkit.Maui.Core.ToastDuration.Long);
                        }
                    }

                    // Geofence access is requested without awaiting the result; only the always
                    // branch makes this call.
                    _geofenceManager.RequestAccess();
                }
                else if (string.Equals(okOrCancel, okWhenInUse))
                {
                    // Choosing while-in-use access records radar consent as false and never
                    // requests geofence access.
                    _storageService.SetRadarConsent(false);
                    status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                    Track.Info(logTag, $"Location Permission: {status}");

                    if (status != PermissionStatus.Granted)
                    {
                        status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                        if (status != PermissionStatus.Granted)
                        {
                            Toast.MakeWarning((string)Application.Current.Resources["ViewsPermissionsPageWarningCheckPermissions"], CommunityToolkit.Maui.Core.ToastDuration.Long);
                        }
                    }
                }
                else
                {
                    _storageService.SetRadarConsent(false);
                    // Disabled is only set locally; no permission request is made.
                    status = PermissionStatus.Disabled;
                }
            }
            else
            {
                // IOS
                _storageService.SetRadarConsent(true);
                // Every non-Android platform takes this path. Radar consent is stored as true up
                // front, and the always permission is requested directly without the Android
                // choice sheet.
                status = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                Track.Info(logTag, $"Location Permission: {status}");

                if (status != PermissionStatus.Granted)
                {
                    status = await Permissions.RequestAsync<Permissions.LocationAlways>();
                    if (status != PermissionStatus.Granted)
                    {
                        Toast.MakeWarning((string)Application.Current.Resources["ViewsPermissionsPageWarningCheckPermissions"], CommunityToolkit.Maui.Core.ToastDuration.Long);
                    }
                }

                _geofenceManager.RequestAccess();
            }

            Track.Info(logTag, $"Location Permission: {status}");

            // Navigation is queued on the main thread and its task is not awaited, so the
            // analytics below can run before the page change completes. During onboarding with a
            // NavigationPage root, the next onboarding page is pushed; in every other case the
            // modal is popped.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (IsOnboarding && Application.Current.MainPage.GetType() == typeof(NavigationPage))
                {
                        ((NavigationPage)Application.Current.MainPage).Navigation.PushAsync(new renbetro.Features.OnBoarding.Views.OnBoardingPage(Ioc.Default.GetService<OnBoardingPageViewModel>(), true));
                }
                else
                {
                    Shell.Current.Navigation.PopModalAsync();
                }
            });

          
            // Analytics failures are swallowed here, so they do not reach the outer log and cannot
            // affect the navigation already queued.
            try
            {
                // The events report the consent values now in storage, so a push consent stored on
                // an earlier run still counts as enabled.
                var properties = new Dictionary<string, string>() { { Resources.Strings.CustomEventProperties.StoreBKZ, _storageService.MyStore.Bkz } };

                if (_storageService.GetOneSignalConsent())
                {
                    AppAnalytics.Analytics.Instance.OnCustomEvent(Resources.Strings.CustomEvents.PushNotificationsEnabled, properties);
                }
                else
                {
                    AppAnalytics.Analytics.Instance.OnCustomEvent(Resources.Strings.CustomEvents.PushNotificationsDisabled, properties);
                }

                if (_storageService.GetRadarConsent())
                {
                    AppAnalytics.Analytics.Instance.OnCustomEvent(Resources.Strings.CustomEvents.LocationEnabled, properties);
                }
                else
                {
                    AppAnalytics.Analytics.Instance.OnCustomEvent(Resources.Strings.CustomEvents.LocationDisabled, properties);
                }
            }
            catch
            {
            }
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }

    /// <summary>
    /// During onboarding, the policy opens in an in-app WebViewPage on the navigation stack;
    /// otherwise the configured privacy URL opens in the system's preferred browser.
    /// </summary>
    [RelayCommand]
    private void OpenPrivacyPolicy()
    {
        var logTag = $"{this}.OpenPrivacyPolicyCommandAction";
        try
        {
             AppAnalytics.Analytics.Instance.OnNavigateTo("WebViewPage?pageName=Datenschutz", null);

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (IsOnboarding)
                {
                    ((NavigationPage)Application.Current.MainPage).Navigation.PushAsync(new WebViewPage(Ioc.Default.GetService<WebViewPageViewModel>(), "Datenschutz", true));
                }
                else
                {
                    var options = new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show
                    };

                    Browser.OpenAsync(_configurationService.Configuration.Legal.Privacy, options);
                }
            });
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }

    /// <summary>
    /// Outside onboarding, the modal is closed first and only then is the settings route pushed on
    /// the Shell, with each step awaited in order.
    /// </summary>
    [RelayCommand]
    private void OpenServiceSettings()
    {
        var logTag = $"{this}.OpenPrivacyPolicyAction";
        try
        {
            AppAnalytics.Analytics.Instance.OnNavigateTo("SettingsPage", null);

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (IsOnboarding)
                {
                    await ((NavigationPage)Application.Current.MainPage).Navigation.PushAsync(new renbetro.Customer.Account.Views.SettingsPage(Ioc.Default.GetService<SettingsPageViewModel>(), true));
                }
                else
                {
                    await Shell.Current.Navigation.PopModalAsync();
                    await Shell.Current.GoToAsync(nameof(renbetro.Customer.Account.Views.SettingsPage));
                }
            });
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }
    #endregion


    #region Methods
    public void OnAppearing()
    {
    }

    /// <summary>
    /// Hides the loading overlay that AcceptAllConsents shows and leaves visible.
    /// </summary>
    public void OnDisappearing()
    {
        var logTag = $"{this}.OnDisappearing";
        try
        {
            HideLoadingOverlay();
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }
    #endregion



    #region Helper Methods
    /// <summary>
    /// Called from the constructor; subscription errors are logged, so construction still succeeds.
    /// </summary>
    private void Initialize()
    {
        var logTag = $"{this}.Initialize";
        try
        {
            SubscribeEvents();
        }
        catch (System.Exception ex)
        {
            Track.Exception(logTag, ex);
        }
    }

    private void SubscribeEvents()
    {
        _oneSignalService.Instance.PushSubscriptionStateChanged += OnPushSubscriptionStateChanged;   // Register state change handler for Push Subscription
    }

    private void OnPushSubscriptionStateChanged(OneSignalSDK.DotNet.Core.PushSubscriptionState current, OneSignalSDK.DotNet.Core.PushSubscriptionState previous)
    {}
    #endregion
}
