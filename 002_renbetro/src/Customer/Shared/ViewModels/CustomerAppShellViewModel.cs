/*
 * Drives the customer shell's flyout: it holds the selected store, a time-of-day greeting and an
 * offers flag, and reacts to events from the message bus. The constructor records version tracking
 * and then runs Initialize. Initialize loads the store from storage and subscribes handlers for
 * store changes, launch and resume, store pushes, app updates, tracking consent and language
 * loading, then runs the first offers, theme and store-refresh checks. Handlers queue alerts,
 * modal pages and greeting refreshes on the main thread, and several compare incoming data with
 * MyStore.Bkz. The flyout commands close the flyout and then navigate, open the browser or ask for
 * camera permission, and nearly every member catches and logs its own exceptions through Track.
 */
using System;
using System.Linq;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.ComponentModel;
using EventBus.Maui;
using System.Threading.Tasks;
using renbetro.Services.Language;
using renbetro.Base;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Services.StoreInfo.Models;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Features.OnBoarding.Views;
using renbetro.Events;
using System.Threading;
using Plugin.StoreReview;
using renbetro.Services.Models;
using renbetro.Features.Alerts.Views;
using renbetro.Base.ViewModels;
using renbetro.Customer.StoreDetail;
using VelreVel.AppBackend.Model;
using EventBus.Maui.Interfaces;

namespace renbetro.Customer.Shared.ViewModels
{
    public partial class CustomerAppShellViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Services received in the constructor: greeting texts and language tracking, the stored
        /// store with tracking state and timestamp items, the background store refresh, and the
        /// lookup of stores without offers.
        /// </summary>
        ILanguageService languageService;
        IStorageService storageService;
        IStoreSearchService storeSearchService;
        IStoreUpdateService storeUpdateService;

        #endregion

        #region Subscriptions
        
        /// <summary>
        /// Handles returned by MessageBus.Instance.Subscribe in Initialize; each one routes one
        /// event type to a handler method further down.
        /// </summary>
        ISubscription<MyStoreChangedEvent> MyStoreChangedSub;
        ISubscription<AppLifecycleEventFinishedLaunching> FinishedLaunchingSub;
        ISubscription<AppLifecycleEventResume> ResumeSub;
        ISubscription<StoreUpdateEvent> StoreUpdateSub;
        ISubscription<UpdateAvailableEvent> UpdateAvailableEventSub { get; set; }
        ISubscription<TrackingTransparencyCheckEvent> TrackingCheckSub;
        ISubscription<LanguageResourcesLoadedEvent> LangResourcesLoadedSub;

        #endregion

        #region Observable Properties

        /// <summary>
        /// Selected store, first read from storage and later replaced by MyStoreChangedEvent.
        /// CheckHasOffers and OnStoreUpdateReceived dereference its Bkz, so while it is null they
        /// throw and their own catch blocks log the error.
        /// </summary>
        [ObservableProperty]
        private Store myStore;

        /// <summary>
        /// Built only by SetGreetingsText as a greeting followed by a name and an exclamation mark.
        /// </summary>
        [ObservableProperty]
        private string greetingsText;

        /// <summary>
        /// False when the store appears in the no-offers lookup, or when a matching push says the
        /// store is not advertising; true in every other case.
        /// </summary>
        [ObservableProperty]
        bool hasOffers;

        #endregion

        #region Private

        /// <summary>
        /// Set on the first update notice for this instance, so later update events show nothing;
        /// after Initialize nothing resets it.
        /// </summary>
        bool _updateNoticeDisplayed;
        /// <summary>
        /// Static, so one lock is shared by every instance, and concurrently delivered update
        /// events cannot both pass the check on _updateNoticeDisplayed.
        /// </summary>
        static object _syncRoot = new object();
        /// <summary>
        /// Theme last recorded by SetMarketType; OnLaunchOrResume compares the current requested
        /// theme with it.
        /// </summary>
        AppTheme _appTheme;

        #endregion

        /// <summary>
        /// VersionTracking.Track runs before Initialize so that UpdateCurrentStoreInfo can read
        /// IsFirstLaunchEver for this launch.
        /// </summary>
        public CustomerAppShellViewModel(
            ILanguageService languageService,
            IStorageService storageService, 
            IStoreSearchService storeSearchService,
            IStoreUpdateService storeUpdateService)
        {
            //track app version
            VersionTracking.Track();

            this.languageService = languageService;
            this.storageService = storageService;
            this.storeSearchService = storeSearchService;
            this.storeUpdateService = storeUpdateService;

            this.Initialize();
        }

        void Initialize()
        {
            // Labels exceptions sent to Track.Exception with the instance text and method name;
            // each method builds its tag the same way.
            var tag = $"{this}.Initialize";

            try
            {
                // Back navigation is bound to BackCommandAction, which pops the top page of the
                // shell stack.
                BackCommand = new Command(BackCommandAction);

                // The greeting is built early from whatever texts are loaded now;
                // OnLanguageResourcesLoaded and launch or resume build it again later.
                SetGreetingMessage();

                //subscribe to messages
                MyStore = this.storageService.MyStore;
                // MyStore is read from storage just before this, so CheckHasOffers further down
                // has a store to check; later changes arrive through OnMyStoreChanged.
                this.MyStoreChangedSub = MessageBus.Instance
                    .Subscribe<MyStoreChangedEvent>((e) => OnMyStoreChanged(e));

                // Cleared before the update subscription exists, so the first update event can
                // still show a notice.
                _updateNoticeDisplayed = false;
                // Launch and resume share one handler, which refreshes opening hours, theme and
                // greeting, and checks the closing-down date.
                this.FinishedLaunchingSub = MessageBus.Instance
                    .Subscribe<AppLifecycleEventFinishedLaunching>((e) => OnLaunchOrResume(e));
                this.ResumeSub = MessageBus.Instance
                    .Subscribe<AppLifecycleEventResume>((e) => OnLaunchOrResume(e));
                this.StoreUpdateSub = MessageBus.Instance
                    .Subscribe<StoreUpdateEvent>((e) => OnStoreUpdateReceived(e));
                this.UpdateAvailableEventSub = MessageBus.Instance
                    .Subscribe<UpdateAvailableEvent>((e) => OnUpdateAvailable(e));
                this.TrackingCheckSub = MessageBus.Instance
                    .Subscribe<TrackingTransparencyCheckEvent>((e) => OnTrackingTransparencyCheck(e));
                this.LangResourcesLoadedSub = MessageBus.Instance
                    .Subscribe<LanguageResourcesLoadedEvent>((e) => OnLanguageResourcesLoaded(e));

                // Placeholder value that SetMarketType replaces with the actual requested theme a
                // few lines below.
                _appTheme = AppTheme.Unspecified;

                // Runs after MyStore is set, because it looks the store up by its Bkz.
                CheckHasOffers();

                SetMarketType();

                // May start a background store refresh, depending on the stored timestamp and on
                // whether this is the first launch.
                UpdateCurrentStoreInfo();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        #region Commands

        /// <summary>
        /// Closing the flyout is queued on the main thread. The analytics navigation is recorded,
        /// and then the store detail page, resolved from Ioc.Default, is pushed modally over the
        /// shell.
        /// </summary>
        [RelayCommand]
        async Task ShowStore()
        {
            var tag = $"{this}.StoreAction";

            try
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Shell.Current.FlyoutIsPresented = false;
                });

                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("StoreDetailPage", null);
                await Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<StoreDetailPage>());
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Checks camera permission and asks for it in a different way on each platform; the
        /// analytics navigation is recorded only when the final status is Granted.
        /// </summary>
        [RelayCommand]
        async void Barcodescanner()
        {
            var tag = $"{this}.BarcodescannerAction";

            try
            {
                Shell.Current.FlyoutIsPresented = false;

                var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                Track.Info(tag, $"Camera Permission: {status}");

                #region Android
                // On Android any status other than Granted leads to a system request, and a long
                // warning toast follows if the request is still not granted.
                if (status != PermissionStatus.Granted && DeviceInfo.Platform == DevicePlatform.Android)
                {
                    // first permission request always results in status "denied"
                    status = await Permissions.RequestAsync<Permissions.Camera>();
                    if (status != PermissionStatus.Granted)
                    {
                        Toast.MakeWarning((string)Application.Current.Resources["ViewsPermissionsPageWarningCheckPermissions"], CommunityToolkit.Maui.Core.ToastDuration.Long);
                    }
                }
                #endregion
                #region iOS
                else if (status != PermissionStatus.Granted && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    // status will be disabled initially
                    if (status == PermissionStatus.Unknown)
                    {
                        // On iOS a request is made only when the status is Unknown, meaning the
                        // app has never asked before.
                        status = await Permissions.RequestAsync<Permissions.Camera>();
                        if(status != PermissionStatus.Granted)
                        {
                            Toast.MakeWarning((string)Application.Current.Resources["ViewsPermissionsPageWarningCheckPermissions"], CommunityToolkit.Maui.Core.ToastDuration.Long);
                        }
                    }
                    else
                    {
                        // For any other non-granted iOS status the app asks no system question;
                        // instead it offers to open the settings page, which happens only when the
                        // user picks the first button.
                        if (await Application.Current.MainPage.DisplayAlert(
                            (string)Application.Current.Resources["AppShellBarcodeCameraPermissionPromptTitle"],
                            (string)Application.Current.Resources["AppShellBarcodeCameraPermissionPromptMessage"],
                            (string)Application.Current.Resources["AppShellBarcodeCameraPermissionPromptAnswerSettings"],
                            (string)Application.Current.Resources["AppShellBarcodeCameraPermissionPromptAnswerCancel"]) == true)
                        {
                            AppInfo.ShowSettingsUI();
                        }
                    }
                }
                #endregion

                // On platforms other than Android and iOS no request is made, so only a permission
                // granted earlier reaches this.
                if (status == PermissionStatus.Granted)
                {
                    Real.AppAnalytics.Analytics.Instance.OnNavigateTo("BarcodeScannerPage", null);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Closes the flyout, records the review navigation and then either opens a web page or
        /// asks for the store's in-app review.
        /// </summary>
        [RelayCommand]
        void RateApp()
        {
            var tag = $"{this}.RateAppAction";

            try
            {
                Shell.Current.FlyoutIsPresented = false;

                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("AppReview", null);

                // The manufacturer name is compared in lower case; Android devices from that one
                // manufacturer get the browser, and all other devices get the review plugin.
                if (DeviceInfo.Platform == DevicePlatform.Android
                    && DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                {
                    //invoke web browser
                    Browser.OpenAsync("https://bit.ly/3l7vIJy");
                }
                else
                {
                    CrossStoreReview.Current.RequestReview(false);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Closes the flyout and opens an external page in the browser.
        /// </summary>
        [RelayCommand]
        void OpenJobs()
        {
            var tag = $"{this}.OpenJobsAction";

            try
            {
                Shell.Current.FlyoutIsPresented = false;

                //invoke web browser
                Browser.OpenAsync("https://jobs.example/");
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Closes the flyout and opens a partner page in the browser.
        /// </summary>
        [RelayCommand]
        void OpenPayback()
        {
            var tag = $"{this}.OOpenPaybackAction";

            try
            {
                Shell.Current.FlyoutIsPresented = false;

                //invoke web browser
                Browser.OpenAsync("https://m.payback.de/re/?id=real_app_coupon");
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Bound to BackCommand in Initialize; pops the current page with animation.
        /// </summary>
        async void BackCommandAction()
        {
            var tag = $"{this}.BackCommandAction";

            try
            {
                await Shell.Current.Navigation.PopAsync(true);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        #endregion

        #region Public Helper Methods

        /// <summary>
        /// Generates a greeting depending on time of day and a given name
        /// </summary>
        /// <param name="name">Name.</param>
        public void SetGreetingsText(string name)
        {
            var tag = $"{this}.SetGreetingsText";

            try
            {
                string greetings = "";
                // Uses the hour of local time, from 0 to 23.
                int currentHour = DateTime.Now.TimeOfDay.Hours;

                // The three checks run in order, and a later match overwrites an earlier one: hour
                // 9 gives the morning text; hour 14 gives morning first and then mid-day; hours 20
                // and 3 both give the evening text.
                if (currentHour >= 6) greetings = this.languageService.GetResource("AppShellGreetingMorning");
                if (currentHour >= 12) greetings = this.languageService.GetResource("AppShellGreetingMidDay");
                if ((currentHour >= 18) || (currentHour < 6)) greetings = this.languageService.GetResource("AppShellGreetingEvening");

                // No separator is added, so name "X" yields the greeting immediately followed by
                // "X!", and the empty name from SetGreetingMessage yields just the greeting and
                // "!".
                GreetingsText = greetings + name + "!";
                // Raises a second change notice after the generated setter's own.
                OnPropertyChanged("GreetingsText");
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Only records the current requested theme into _appTheme; it is called on start, on store
        /// change and when launch or resume sees a different theme.
        /// </summary>
        public void SetMarketType()
        {
            var tag = $"{this}.SetMarketType";

            try
            {
                _appTheme = AppInfo.RequestedTheme;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Passes an empty name; it is called from Initialize, from launch and resume, and after
        /// language resources load.
        /// </summary>
        public void SetGreetingMessage()
        {
            var tag = $"{this}.SetGreetingMessage";

            try
            {                
                SetGreetingsText("");
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Event triggered when MyStore has been changed.
        /// </summary>
        /// <param name="e">MyStoreChangedEvent</param>
        void OnMyStoreChanged(MyStoreChangedEvent e)
        {
            var tag = $"{this}.OnMyStoreChanged";

            try
            {
                // Kept in its own try so that a failing read of the event's store still lets the
                // offers check, theme and toast run with the previous MyStore.
                try
                {
                    // Update MyStore from event (comes from storage)
                    MyStore = e.Store;
                }
                catch(Exception ex)
                {
                    Track.Exception(tag, ex);
                }

                CheckHasOffers();

                SetMarketType();

                // A missing resource key or a null store throws here, and the outer catch logs it,
                // so the welcome toast is lost.
                Toast.MakeText((string)Application.Current.Resources["AppShellToastWelcomeText"] + " " + MyStore.Name + "!", CommunityToolkit.Maui.Core.ToastDuration.Short);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Both lifecycle subscriptions hand their events to this AppLifecycleEventStart parameter.
        /// It updates opening-hours text, queues the theme and greeting refresh, tracks the
        /// language and then checks the closing-down date.
        /// </summary>
        void OnLaunchOrResume(AppLifecycleEventStart e)
        {
            var tag = $"{this}.OnLaunchOrResume";

            try
            {
                if (this.MyStore != null)
                {
                    // KEEP THIS - store might close during OnBoardingPage refresh
                    if (Application.Current.Resources.Any()
                        && Application.Current.Resources.ContainsKey("ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"))
                    {                        
                        this.MyStore.SetCurrentDayOpeningHours(
                            (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"],
                            (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText"],
                            (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText"]);
                    }
                    else
                    {                        
                        this.MyStore.SetCurrentDayOpeningHours(
                            "Heute bis",
                            "Uhr geöffnet",
                            "Heute geschlossen");
                    }

                    // The store object changes in place, so the MyStore setter would not raise a
                    // change; this manual notice makes bindings read the new opening hours.
                    OnPropertyChanged("MyStore");
                }

                // The greeting is rebuilt because the hour may have moved into another band since
                // it was last shown; the theme is recorded again only when it differs.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (AppInfo.RequestedTheme != _appTheme)
                    {
                        SetMarketType();
                    }

                    SetGreetingMessage();
                });

                // TRACK CURRENT LANGUAGE -> to check if user language != app language on startup/resuming
                // navigate to OnBoardingPage otherwise this will delay because of the default OnBoardingPage (blue Image)
                this.languageService.TrackCurrentLanguage();

                // Compared with local time; once the date has passed, every launch and resume
                // shows the closing-down page.
                if (DateTime.Now > App.ClosingDownDate)
                {
                    // this does not work on older iOS devices, because the DisplayAlert is not fired after app start
                    // so user has to open the menu "Fachmärkte" and then he got redirected to the ClosingDownPage
                    // not good! 
                    // => If the same problem will be happen on iOS version > 14, as well,
                    // use the DisplayAlert Hack from MANDATORYUPDATE below!
                    if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major < 14)
                    {
                        // iOS below 14 navigates by Shell route; other platforms push a modal page
                        // from Ioc.Default, and on Android the calling thread first sleeps one
                        // second.
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await Shell.Current.GoToAsync($"/{nameof(ClosingDownPage)}");
                        });                                                                        
                    }
                    else
                    {
                        // a little delay for Android is necessary, because launching OnBoardingPage the times does not seem to work properly
                        if (DeviceInfo.Platform == DevicePlatform.Android) { Thread.Sleep(1000); }

                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<ClosingDownPage>());
                        });
                    }                    
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// HasOffers becomes the negation of StoreWithoutOffers for the current Bkz. With a null
        /// MyStore the lookup throws, is logged, and HasOffers keeps its previous value.
        /// </summary>
        public void CheckHasOffers()
        {
            var tag = $"{this}.CheckHasOffers";

            try
            {
                // StoreWithoutOffers is a list of BKZ
                // of stores without any offers running                
                if (this.storeUpdateService.StoreWithoutOffers(this.MyStore.Bkz))
                {
                    HasOffers = false;
                }
                else
                {
                    HasOffers = true;
                }

                OnPropertyChanged("HasOffers");
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
        
        /// <summary>
        /// Handles a silent push about one store. HasOffers is false only when the push's Bkz
        /// equals MyStore.Bkz and IsNotAdvertising is set; a push for another store sets it true.
        /// </summary>
        void OnStoreUpdateReceived(StoreUpdateEvent e)
        {
            var tag = $"{this}.CheckHasOffers";

            try
            {
                // is received from silent push                
                if(e.Bkz.Equals(this.MyStore.Bkz) && e.IsNotAdvertising)
                {
                    HasOffers = false;
                }
                else
                {
                    HasOffers = true;
                }

                OnPropertyChanged("HasOffers");

                // silent push can potentially be used to determine if the store is closed
                // for all customers it is a forceful open offers page (inside the app)
                if (e.Bkz.Equals(this.MyStore.Bkz) && e.IsClosed)
                {                    
                    if(Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        Real.AppAnalytics.Analytics.Instance.OnNavigateTo("OnBoardingPage", null);
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<OnBoardingPage>());
                        });                        
                    }
                    else
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage.DisplayAlert((string)Application.Current.Resources["AppShellOfflineAlertTitle"],
                                (string)Application.Current.Resources["AppShellOfflineAlertMessage"],
                                (string)Application.Current.Resources["ViewsBaseDefaultOkButtonText"]);
                        });
                    }                                        
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        void OnUpdateAvailable(UpdateAvailableEvent obj)
        {
            var tag = $"{this}.OnUpdateAvailable";

            try
            {
                if (obj is not null)
                {
                    var versionInfo = obj.VersionInfo;

                    var buildString = AppInfo.BuildString;
                    // Both build strings must be plain integers, because a parse failure throws to
                    // the outer catch and no notice appears. Example: local 120 and remote 125
                    // show a notice; remote 120 shows nothing and leaves the flag false.
                    var currentBuildNumber = int.Parse(buildString);
                    var remoteBuildNumber = int.Parse(versionInfo.BuildNumber);

                    // Check and set happen under the shared lock, so only one of several
                    // near-simultaneous events can claim the notice.
                    lock (_syncRoot)
                    {
                        if (remoteBuildNumber > currentBuildNumber && !_updateNoticeDisplayed)
                        {
                            // Set before anything is shown, so a failure below still blocks
                            // further notices; Mandatory is read through .Value, so a null value
                            // throws and the outer catch logs it.
                            _updateNoticeDisplayed = true;

                            // MANDATORY UPDATE || MANUAL UPDATE
                            if (versionInfo.Mandatory.Value)
                            {
                                // MANDATORY UPDATE                                
                                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("MandatoryUpdate", null);

                                // USE MAINTHREAD -> for iOS older than version 14 the DisplayAlert would not work properly. 
                                if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major < 14)
                                {
                                    // Same split as the closing-down flow: a Shell route on iOS
                                    // below 14, a modal from Ioc.Default elsewhere, with a
                                    // one-second sleep first on Android.
                                    MainThread.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Shell.Current.GoToAsync("/MandatoryUpdate");
                                    });
                                }
                                else
                                {
                                    // a little delay for Android is necessary, because launching OnBoardingPage the times does not seem to work properly
                                    if (DeviceInfo.Platform == DevicePlatform.Android) { Thread.Sleep(1000); }

                                    MainThread.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<MandatoryUpdatePage>());
                                    });
                                }
                            }
                            else
                            {
                                // MANUAL UPDATE
                                MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    // Runs on the main thread with its own try, because exceptions
                                    // inside the queued lambda do not reach the outer catch.
                                    try
                                    {
                                        // Fixed German texts; only the message wording differs
                                        // between Android and other platforms, and both messages
                                        // include the remote version number.
                                        string title = "Update verfügbar";
                                        string msg = "";
                                        string option1 = "Ja";
                                        string option2 = "Nein";
                                        
                                        if (DeviceInfo.Platform == DevicePlatform.Android)
                                        {
                                            msg = $"Version {versionInfo.VersionNumber} verfügbar! Jetzt aktualisieren?";
                                        }
                                        else
                                        {
                                            msg = $"Version {versionInfo.VersionNumber} ist verfügbar! Möchtest Du jetzt aktualisieren?";
                                        }

                                        // DisplayAlert
                                        if (await CurrentMainPage.DisplayAlert(title, msg, option1, option2))
                                        {
                                            // On confirm, the one manufacturer gets the browser,
                                            // other Android devices and iOS open the store
                                            // listing, and other platforms do nothing. Declining
                                            // does nothing, and the flag keeps the notice from
                                            // returning on this instance.
                                            if (DeviceInfo.Platform == DevicePlatform.Android
                                                && DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                                            {
                                                //invoke web browser
                                                await Browser.OpenAsync("https://bit.ly/3l7vIJy");
                                            }
                                            else if (DeviceInfo.Platform == DevicePlatform.Android
                                                && !DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                                            {
                                                CrossStoreReview.Current.OpenStoreListing("YOUR_ANDROID_APP_ID");
                                            }
                                            else if (DeviceInfo.Platform == DevicePlatform.iOS)
                                            {
                                                CrossStoreReview.Current.OpenStoreListing("YOUR_APPLE_APP_ID");
                                            }
                                        }
                                    }
                                    catch(Exception ex)
                                    {
                                        Track.Exception(tag, ex);
                                    }                                    
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Asks once for tracking consent and publishes the choice as a
        /// TrackingTransparencyPermissionEvent.
        /// </summary>
        void OnTrackingTransparencyCheck(TrackingTransparencyCheckEvent e)
        {
            var tag = $"{this}.OnTrackingTransparencyCheck";

            try
            {
                // shown only once after the first install or after reinstalling
                if (this.storageService.GetTrackingState()) { return; }                                                    

                // The labels come from resources, and the result is matched against these same
                // strings, so the choices can be told apart only if the three labels differ.
                var option1 = (string)Application.Current.Resources["AppShellTrackingActionSheetThirdParty"]; // deutlich mehr Aktionen 
                var option2 = (string)Application.Current.Resources["AppShellTrackingActionSheetFirstParty"]; // wenige Aktionen
                var option3 = (string)Application.Current.Resources["AppShellTrackingActionSheetDisable"]; // nicht unterstützen

                var title = (string)Application.Current.Resources["AppShellTrackingActionSheetTitle"];

                MainThread.BeginInvokeOnMainThread(async () =>
                {                    
                    // The sheet has no cancel or destruction button; a null result means it closed
                    // without a choice, and nothing is published.
                    string result = await CurrentMainPage.DisplayActionSheet(title, null, null, option1, option2, option3);

                    if (result == null) { return; }

                    if (result.Equals(option1)) 
                    {
                        // Option one maps to Authorized, option two to Restricted and option three
                        // to Denied.
                        MessageBus.Instance.Publish(new TrackingTransparencyPermissionEvent(CrossATTStatus.Authorized));
                    }
                    else if (result.Equals(option2)) 
                    {
                        MessageBus.Instance.Publish(new TrackingTransparencyPermissionEvent(CrossATTStatus.Restricted)); 
                    }
                    else if (result.Equals(option3)) 
                    { 
                        MessageBus.Instance.Publish(new TrackingTransparencyPermissionEvent(CrossATTStatus.Denied)); 
                    }
                });
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        void OnLanguageResourcesLoaded(LanguageResourcesLoadedEvent e)
        {
            var tag = $"{this}.OnLanguageResourcesLoaded";
            try
            {
                // Rebuilds the greeting now that the localized texts are available.
                this.SetGreetingMessage();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Refreshes the selected store in the background at most about once every seven days,
        /// based on a tick count kept in local storage.
        /// </summary>
        void UpdateCurrentStoreInfo()
        {
            var tag = $"{this}.UpdateCurrentStoreInfo";

            try
            {
                // Holds DateTime.Now.Ticks as text from the last refresh; a value that is not a
                // number makes long.Parse throw, and the catch logs it.
                string lastUpdateTimestampString = this.storageService.LocalDrive.LoadGeneralItem("last_store_refresh");

                if (!string.IsNullOrEmpty(lastUpdateTimestampString))
                {
                    long lastUpdateTimeStampLong = long.Parse(lastUpdateTimestampString);

                    // Example: a stamp from ten days ago is older than now minus seven days, so a
                    // refresh starts; a stamp from three days ago skips it.
                    if (new DateTime(lastUpdateTimeStampLong) < DateTime.Now.Subtract(TimeSpan.FromDays(7)))
                    {
                        // The refresh is not awaited, and the new timestamp is saved at once, so
                        // the next refresh waits seven days whatever the outcome of this one.
                        Task.Factory.StartNew(() =>
                        {
                            this.storeSearchService.RefreshCurrentStore();
                        });
                        this.storageService.LocalDrive.SaveGeneralItem("last_store_refresh", $"{DateTime.Now.Ticks}");
                    }
                }
                else if (!VersionTracking.IsFirstLaunchEver)
                {
                    // With no stamp, a refresh runs and starts the timer unless this is the very
                    // first launch; the first refresh therefore comes on a later launch.
                    Task.Factory.StartNew(() =>
                    {
                        this.storeSearchService.RefreshCurrentStore();
                    });
                    this.storageService.LocalDrive.SaveGeneralItem("last_store_refresh", $"{DateTime.Now.Ticks}");
                }                
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
        #endregion

        #region Properties

        public string AppVersionString
        {
            get
            {
                // Combines the version string and the build string, the build in parentheses after
                // the "App Ver." prefix.
                return $"App Ver. {AppInfo.VersionString} ({AppInfo.BuildString})";
            }
        }

        #endregion        
    }
}
