/*
 * Backs the customer dashboard page. It holds the bound state for the current store, the news
 * feed, the weekly-flyer teaser and the coupon counts, plus header row heights it computes itself,
 * and it turns taps into navigation, browser or deep-link actions. The constructor runs
 * Initialize, which subscribes to the message bus and connectivity changes, sets sizes from the
 * display dimensions, and starts background loads of the store catalog and offer categories. The
 * public OnAppearing reloads the store from storage and refreshes offers, feed, week label and
 * online state, then asks the coupon service to check coupons. Later updates arrive through bus
 * handlers that replace MyStore, the feed list, the teaser URI or the coupon state, and
 * CheckHasOffers and OnCouponsAvailable both recompute HaederTotalHeight as teaser row plus header
 * content row. An update prompt is wired up only on the first launch after an install, a new
 * version or a new build.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Plugin.StoreReview;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using CommunityToolkit.Maui.Extensions;
using renbetro.Base.ViewModels;
using renbetro.Services.CouponCenter;
using renbetro.Services.Manager;
using renbetro.Services.FeedApi;
using renbetro.Services.StoreInfo;
using renbetro.Services.Storage;
using Real.AppAnalytics;
using renbetro.Events;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Model;
using renbetro.Services.WeeklyOffers;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Customer.Dashboard.Models;
using renbetro.Services.StoreInfo.Models;

namespace renbetro.Customer.Dashboard.ViewModels
{
    public partial class DashboardPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Handles returned by MessageBus.Instance.Subscribe are kept here for the object's
        /// lifetime. They are assigned in SubscribeEvents, and UpdateAvailableEventSub stays unset
        /// unless CheckFirstTimeUse detects a first launch.
        /// </summary>
        private ISubscription<MyStoreChangedEvent> MyStoreChangedSub;
        private ISubscription<StoreCatalogReceivedEvent> StoreCatalogReceivedSub;
        private ISubscription<UpdateAvailableEvent> UpdateAvailableEventSub { get; set; }
        private ISubscription<StoreUpdateEvent> StoreInfoUpdatedSub;
        private ISubscription<CouponsAvailableEvent> CouponsAvailableSub { get; set; }
        /// <summary>
        /// Set once in the constructor and dereferenced without null checks. If one is null, the
        /// resulting exception is caught by the calling method's try block and passed to
        /// Track.Exception.
        /// </summary>
        private readonly ICouponCenterService? _couponCenterService;
        private readonly IServiceManager? _serviceManager;
        private readonly IFeedApiService? _feedApiService;
        private readonly IStorageService _storageService;
        private ISubscription<FeedItemsUpdatedEvent> OnFeedItemUpdateSub { get; set; }

        private readonly IWeeklyOffersService? _weeklyOffersService;
        private readonly IStoreUpdateService _storeUpdateService;
        /// <summary>
        /// True while a non-mandatory update action sheet is pending on the main thread, so further
        /// UpdateAvailableEvent messages in that window do not open a second sheet. It is cleared
        /// after the user answers.
        /// </summary>
        private bool _updateNoticeDisplayed;

        /// <summary>
        ///Content Page MyStore
        /// </summary>
        [ObservableProperty]
        private Store myStore;

        /// <summary>
        /// Dynamische Schriftgröße für Teaser-Aufruf in der Free-Version
        /// </summary>
        [ObservableProperty]
        private double paybackAdLogoFont;

        /// <summary>
        /// Dynamische Spaltenbreite für Teaser-Aufruf in der Free-Version
        /// </summary>
        [ObservableProperty]
        private double paybackTeaserColumnWidth;

        /// <summary>
        /// The list is replaced as a whole from _feedApiService.FeedItemsList rather than changed
        /// in place, so bindings update through property change notifications, not collection
        /// notifications.
        /// </summary>
        private List<FeedItem> _feedItemsList;
        public List<FeedItem> FeedItemsList
        {
            get
            {
                return _feedItemsList;
            }
            set
            {
                SetProperty(ref _feedItemsList, value);
            }
        }

        public double WeeklyOffersTeaserTextFontSizeSmall
        {
            get
            {
                // Display width in pixels picks one of three sizes: up to 750 gives 16, up to 1170
                // gives 18, and anything wider gives 20. For example, a 1080-pixel-wide display
                // yields 18. The value is computed on each read and raises no change notification.
                double width = DeviceDisplay.MainDisplayInfo.Width;
                if (width <= 750)
                {
                    return 16;
                }
                else if (width <= 1170)
                {
                    return 18;
                }
                else
                {
                    return 20;
                }
            }
        }

        public Thickness WeeklyOffersTeaserTextLargeMargin
        {
            get
            {
                // The left margin equals the large teaser font size, so it follows the same width
                // steps. At 1080 pixels wide this is Thickness(40, 20, 0, 0).
                return new Thickness(WeeklyOffersTeaserTextFontSizeLarge, 20, 0, 0);
            }
        }

        public double WeeklyOffersTeaserTextFontSizeLarge
        {
            get
            {
                // Same width thresholds as the small size, with larger steps of 34, 40 or 46. For
                // example, 1242 pixels wide exceeds 1170 and gives 46.
                double width = DeviceDisplay.MainDisplayInfo.Width;
                if (width <= 750)
                {
                    return 34;
                }
                else if (width <= 1170)
                {
                    return 40;
                }
                else
                {
                    return 46;
                }
            }
        }

        private bool _isPaybackActive;
        public bool IsPaybackActive
        {
            get
            {
                return _isPaybackActive;
            }
            set
            {
                // The header row height is chosen from CouponState before the flag is stored: 410
                // with coupons, 290 without. This reads CouponState, which SetupUIView creates
                // during construction. HaederTotalHeight is not recalculated in this setter.
                if (CouponState.HasCoupons)
                {
                    HeaderContentRowHeight = 410;
                }
                else
                {
                    HeaderContentRowHeight = 290;
                }
                SetProperty(ref _isPaybackActive, value);
                // ShowPaybackPoints and ShowPaybackOffline are computed from this flag, so
                // bindings to them are told to read them again.
                OnPropertyChanged(nameof(ShowPaybackPoints));
                OnPropertyChanged(nameof(ShowPaybackOffline));
            }
        }

        /// <summary>
        /// Content Page Payback Points
        /// </summary>
        [ObservableProperty]
        private string paybackPoints;

        /// <summary>
        /// Content Page Payback Points Text
        /// </summary>
        [ObservableProperty]
        private string paybackPointsText;

        /// <summary>
        /// Week of Offers Text
        /// </summary>
        [ObservableProperty]
        private string weeklyOffersText;

        private string _weeklyOffersTeaserUri;
        public string WeeklyOffersTeaserUri
        {
            get
            {
                return _weeklyOffersTeaserUri;
            }
            set
            {
                SetProperty(ref _weeklyOffersTeaserUri, value);
                // Every assignment, including null, rebuilds WeeklyOffersTeaserSource, so the
                // image follows the URI without a separate call.
                UpdateWeeklyOffersTeaserSource();
            }
        }

        /// <summary>
        /// Week of Offers Client Teaser Source
        /// </summary>
        [ObservableProperty]
        private ImageSource weeklyOffersTeaserSource;

        #region Payback Content Overlay

        /// <summary>
        /// Content Overlay Layout 1 Visible
        /// </summary>
        [ObservableProperty]
        private bool isContent1OverlayVisible;

        /// <summary>
        /// Content Overlay Layout 2 Visible
        /// </summary>
        [ObservableProperty]
        private bool isContent2OverlayVisible;

        /// <summary>
        /// Current Content FeedItem
        /// </summary>
        [ObservableProperty]
        private FeedItem currentContentFeedItem;

        /// <summary>
        /// Content Overlay Row 8 Link 1 
        /// </summary>
        [ObservableProperty]
        private bool isContentLink1Visible;

        /// <summary>
        /// Content Overlay Row 13 Link 2 
        /// </summary>
        [ObservableProperty]
        private bool isContentLink2Visible;

        /// <summary>
        /// Content Overlay Row 14 Link 3 
        /// </summary>
        [ObservableProperty]
        private bool isContentLink3Visible;

        /// <summary>
        /// Content Overlay Row 15 Link 4 
        /// </summary>
        [ObservableProperty]
        private bool isContentLink4Visible;

        /// <summary>
        /// Content Body Photo
        /// </summary>
        [ObservableProperty]
        private bool isContentBodyImageVisible;

        #endregion

        private bool _isOnline;
        public bool IsOnline
        {
            get
            {
                return _isOnline;
            }
            set
            {
                SetProperty(ref _isOnline, value);
                // Both derived visibility flags read IsOnline, so both are announced again.
                OnPropertyChanged(nameof(ShowPaybackPoints));
                OnPropertyChanged(nameof(ShowPaybackOffline));
            }
        }

        [ObservableProperty]
        private bool isTapped;

        private bool _paybackRevokeTokenExpired;
        public bool PaybackRevokeTokenExpired
        {
            get
            {
                return _paybackRevokeTokenExpired;
            }
            set
            {
                // Only ShowPaybackPoints reads this flag, so only it is announced again.
                SetProperty(ref _paybackRevokeTokenExpired, value);
                OnPropertyChanged(nameof(ShowPaybackPoints));
            }
        }

        /// <summary>
        /// Gets whether the weekly offer for store exists
        /// Abhänging davon ob der Store Angebote posten kann
        /// </summary>
        [ObservableProperty]
        private bool hasOffers;

        /// <summary>
        /// Sets the height of the teaser row
        /// </summary>
        [ObservableProperty]
        private GridLength teaserRowHeight;

        /// <summary>
        /// Sets the height of the Header content row
        /// </summary>
        [ObservableProperty]
        private GridLength headerContentRowHeight;

        /// <summary>
        /// Gesamthöhe Payback Header
        /// </summary>
        [ObservableProperty]
        private double haederTotalHeight;


        /// <summary>
        /// Replaced as a whole by SetupUIView and OnCouponsAvailable rather than modified in place.
        /// Its HasCoupons value drives the header row height.
        /// </summary>
        [ObservableProperty]
        private CouponStatusModel couponState;

        private bool _isCouponVisible;


        /// <summary>
        /// Mirrors CouponState.HasCoupons once OnCouponsAvailable has run, and stays false from
        /// construction until the first coupon event.
        /// </summary>
        public bool IsCouponVisible
        {
            get
            {
                return _isCouponVisible;
            }
            set
            {
                SetProperty(ref _isCouponVisible, value);
            }
        }

        public bool ShowPaybackPoints
        {
            get
            {
                // True only when the flag is active, the device reports internet access and the
                // revoke token has not expired. For example, active and online but expired gives
                // false.
                return IsPaybackActive && IsOnline && !PaybackRevokeTokenExpired;
            }
        }

        public bool ShowPaybackOffline
        {
            get
            {
                // The offline state ignores PaybackRevokeTokenExpired: active and without internet
                // is enough. This and ShowPaybackPoints are never both true, because one needs
                // IsOnline and the other its negation.
                return IsPaybackActive && !IsOnline;
            }
        }

        public DashboardPageViewModel(IServiceManager serviceManager, ICouponCenterService couponCenterService, IFeedApiService feedApiService, IWeeklyOffersService weeklyOffersService, IStoreUpdateService storeUpdateService, IStorageService storageService)
        {
            _serviceManager = serviceManager;
            _feedApiService = feedApiService;
            _weeklyOffersService = weeklyOffersService;
            _storageService = storageService;
            _couponCenterService = couponCenterService;
            _storeUpdateService = storeUpdateService;
            // All setup runs from the constructor, so subscriptions and background loads start as
            // soon as the view model is constructed, before any page appears.
            Initialize();
        }

        private void Initialize()
        {
            var tag = $"{this}.Initialize";
            try
            {
                // Starts with an empty list so bindings never see null before the feed service
                // delivers items.
                FeedItemsList = new List<FeedItem>();
                _updateNoticeDisplayed = false;
                // Subscriptions are registered before the background catalog load starts, so a
                // StoreCatalogReceivedEvent published afterwards can reach OnStoreCatalogReceived.
                SubscribeEvents();
                // SetupUIView also creates the initial CouponState that the IsPaybackActive setter
                // reads.
                SetupUIView();
                // Both loads run on the thread pool and are not awaited. The surrounding catch
                // covers only starting them, not exceptions thrown inside the tasks. The catalog
                // request uses the store the storage service holds at construction time.
                _ = Task.Run(() =>
                {
                    _weeklyOffersService.StoreCatalogInstance.GetStoreCatalog(_storageService.MyStore.Bkz);
                });
                _ = Task.Run(() =>
                {
                    return _weeklyOffersService.DownloadAllOfferCategories();
                });
                // WeeklyOffersTeaserUri is still unset here, so the placeholder image shows until
                // a catalog supplies a URI.
                UpdateWeeklyOffersTeaserSource();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        private void SetupUIView()
        {
            // Sizes come from pixel dimensions in four bands checked in order, and each band needs
            // both height and width within its bounds. For example, 750x1334 gives font 16 and
            // column 98, 1080x2340 gives 18 and 108, 1170x2532 lands in the third band with 18 and
            // 108, and 1284x2778 gives 20 and 118. A 720x1600 display fails the first band on
            // height and lands in the second.
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var width = mainDisplayInfo.Width;
            var height = mainDisplayInfo.Height;
            // These are starting values. CheckHasOffers later sets the teaser row to 50 or 250,
            // and OnCouponsAvailable sets the header row to 290 or 410.
            TeaserRowHeight = 250;
            HeaderContentRowHeight = 120;

            if (height <= 1334 && width <= 750)
            {
                PaybackAdLogoFont = 16;
                OnPropertyChanged(nameof(PaybackAdLogoFont));
                PaybackTeaserColumnWidth = 98;
                OnPropertyChanged(nameof(PaybackTeaserColumnWidth));
            }
            else if (height <= 2340 && width <= 1080)
            {
                PaybackAdLogoFont = 18;
                OnPropertyChanged(nameof(PaybackAdLogoFont));
                PaybackTeaserColumnWidth = 108;
                OnPropertyChanged(nameof(PaybackTeaserColumnWidth));
            }
            else if (height <= 2560 && width <= 1180)
            {
                PaybackAdLogoFont = 18;
                OnPropertyChanged(nameof(PaybackAdLogoFont));
                PaybackTeaserColumnWidth = 108;
                OnPropertyChanged(nameof(PaybackTeaserColumnWidth));
            }
            else
            {
                PaybackAdLogoFont = 20;
                OnPropertyChanged(nameof(PaybackAdLogoFont));
                PaybackTeaserColumnWidth = 118;
                OnPropertyChanged(nameof(PaybackTeaserColumnWidth));
            }

            // Starting with an empty coupon state means CouponState is never null for the
            // IsPaybackActive setter or the header calculations.
            CouponState = new CouponStatusModel
            {
                CouponsAvailable = 0,
                HasCoupons = false,
                IsMyFamily = false
            };
            IsCouponVisible = false;
        }

        private void CheckFirstTimeUse()
        {
            var tag = $"{this}.CheckFirstTimeUse";
            try
            {
                // App wurde gerade zum ersten Mal nach der Installation aufgemacht oder nach einer neuen Version.
                if (VersionTracking.IsFirstLaunchEver || VersionTracking.IsFirstLaunchForCurrentVersion || VersionTracking.IsFirstLaunchForCurrentBuild)
                {
                    UpdateAvailableEventSub = MessageBus.Instance.Subscribe<UpdateAvailableEvent>(OnUpdateAvailable);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void SubscribeEvents()
        {
            var tag = $"{this}.SubscribeEvents";
            try
            {
                // Static MAUI event. Its handler keeps IsOnline current while the app runs,
                // alongside the check made in OnAppearing.
                Connectivity.ConnectivityChanged += OnConnectivityChanged;
                MyStoreChangedSub = MessageBus.Instance.Subscribe<MyStoreChangedEvent>(OnMyStoreChanged);

                // Completed feed requests go to the feed service's own handler. The dashboard
                // picks up new items through FeedItemsUpdatedEvent, not from this event directly.
                ApiEvents.Instance.Feed.RequestComplete += _feedApiService.OnFeedApiRequestCompleted;
                OnFeedItemUpdateSub = MessageBus.Instance.Subscribe<FeedItemsUpdatedEvent>(OnFeedItemsUpdatedEvent);

                StoreCatalogReceivedSub = MessageBus.Instance.Subscribe<StoreCatalogReceivedEvent>(OnStoreCatalogReceived);

                StoreInfoUpdatedSub = MessageBus.Instance.Subscribe<StoreUpdateEvent>(OnStoreUpdateReceived);

                CouponsAvailableSub = MessageBus.Instance.Subscribe<CouponsAvailableEvent>(OnCouponsAvailable);

                // An exception in any earlier step jumps to the catch and skips the remaining
                // subscriptions as well as this first-launch check.
                CheckFirstTimeUse();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void OnAppearing()
        {
            var tag = $"{this}.OnAppearing";
            try
            {
                // Checked on every appearance, not only on ConnectivityChanged, so IsOnline is set
                // even when no change event has been handled.
                CheckInternetConnectivity();

                //payback content overlay initials
                IsContent1OverlayVisible = false;
                IsContent2OverlayVisible = false;
                IsContentLink1Visible = false;
                IsContentLink2Visible = false;
                IsContentLink3Visible = false;
                IsContentLink4Visible = false;
                IsContentBodyImageVisible = false;

                // Each appearance takes the store from storage, overwriting any value
                // OnMyStoreChanged set in the meantime. MyStore must not be null, because its Bkz
                // is read next.
                MyStore = _storageService.MyStore;
                CheckHasOffers();
                // Tags the current store's Bkz under the key "bkz" through the service manager;
                // OnMyStoreChanged does the same for a new store.
                _serviceManager.SetOneSignalTag("bkz", MyStore.Bkz);
                // If the feed service has no list yet, the previous list stays bound, which is the
                // empty list from Initialize at first.
                if (_feedApiService.FeedItemsList != null)
                {
                    FeedItemsList = _feedApiService.FeedItemsList;
                    OnPropertyChanged(nameof(FeedItemsList));
                }
                // Reset on each appearance. Its setter also reapplies the header row height from
                // the current CouponState.
                IsPaybackActive = false;
                OnPropertyChanged(nameof(IsPaybackActive));

                SetWeeklyOffersText();

                PaybackRevokeTokenExpired = false;
                OnPropertyChanged(nameof(PaybackRevokeTokenExpired));
                // No result is read here. Coupon state changes only in OnCouponsAvailable when a
                // CouponsAvailableEvent arrives.
                _couponCenterService.CheckCoupons();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Each read builds a new Command. Without a CanExecute delegate it is always enabled.
        /// </summary>
        public ICommand OnWeeklyOffersTappedCommand
        {
            get
            {
                return new Command(OnWeeklyOffersTappedCommandAction);
            }
        }

        private async void OnWeeklyOffersTappedCommandAction()
        {
            var tag = $"{this}.OnWeeklyOffersTappedCommandAction";
            try
            {
                Analytics.Instance.OnNavigateTo("WeeklyOffersPage");
                // Navigation is queued onto the main thread and this method returns before it
                // completes, so the catch below covers only the analytics call and the scheduling.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Shell.Current.GoToAsync("//WeeklyOffersPage");
                });
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }

        }

        public ICommand OnFeedItemTappedCommand
        {
            get
            {
                return new Command<FeedItem>(OnFeedItemTappedCommandAction);
            }
        }

        private async void OnFeedItemTappedCommandAction(FeedItem feedItem)
        {
            var tag = $"{this}.OnFeedItemTappedCommand";
            try
            {
                // A null parameter ends the command without logging anything.
                if (feedItem == null) { return; }

                // A null property-name resource falls back to an empty key. The item Id is logged
                // for every tapped item before dispatching on FeedItemType.
                Analytics.Instance.OnCustomEvent(Resources.Strings.CustomEvents.NewsfeedItemTapped, new Dictionary<string, string>
                {
                    { Resources.Strings.CustomEventProperties.NewsfeedItemId ?? "", feedItem.Id }
                });

                // Dispatch by type: WebLink opens the system browser, DeepLink goes to the service
                // manager, Content shows an in-page overlay, Promotion navigates by list position,
                // and AppLink hands the URL to the launcher. Any other type only records the tap
                // event.
                if (feedItem.FeedItemType == FeedItemType.WebLink)
                {
                    Analytics.Instance.OnNavigateTo($"Browser: {feedItem.LinkUrl}", $"{feedItem.FeedItemText}");
                    if (!string.IsNullOrEmpty(feedItem.LinkUrl))
                    {
                        await Browser.OpenAsync(feedItem.LinkUrl);
                    }
                }
                else if (feedItem.FeedItemType == FeedItemType.DeepLink)
                {
                    Analytics.Instance.OnNavigateTo($"DeepLink: {feedItem.LinkUrl}", $"{feedItem.FeedItemText}");
                    if (!string.IsNullOrEmpty(feedItem.LinkUrl))
                    {
                        if (feedItem.LinkUrl.StartsWith("real://"))
                        {
                            _serviceManager.OpenDeeplinkUri(feedItem.LinkUrl.ToString());
                        }
                        else
                        {
                            // The mapped URI is converted with ToString, so a null result throws
                            // here and is caught below.
                            var deeplinkUri = _serviceManager.GetDeeplinkUriByTarget(feedItem.LinkUrl);
                            _serviceManager.ProcessDeeplink(deeplinkUri.ToString());
                        }
                    }
                }
                else if (feedItem.FeedItemType == FeedItemType.Content)
                {
                    Analytics.Instance.OnNavigateTo($"ContentFeedItem", $"{feedItem.FeedItemText}");
                    //Content popup overlay item
                    CurrentContentFeedItem = feedItem;

                    // A link row is shown only when both its text and its URL are non-empty. A
                    // text without a URL keeps the row hidden.
                    if (!string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink1Text) && !string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink1Url))
                    {
                        IsContentLink1Visible = true;
                    }
                    if (!string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink2Text) && !string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink2Url))
                    {
                        IsContentLink2Visible = true;
                    }
                    if (!string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink3Text) && !string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink3Url))
                    {
                        IsContentLink3Visible = true;
                    }
                    if (!string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink4Text) && !string.IsNullOrEmpty(CurrentContentFeedItem.ContentLink4Url))
                    {
                        IsContentLink4Visible = true;
                    }
                    if (!string.IsNullOrEmpty(CurrentContentFeedItem.ContentBodyImageUrl))
                    {
                        IsContentBodyImageVisible = true;
                    }
                    // Layout1 and Layout2 each show their own overlay. Any other layout value
                    // leaves both hidden even though the item and row flags were set.
                    if (CurrentContentFeedItem.ContentLayout == FeedContentLayoutVariant.Layout1)
                    {
                        IsContent1OverlayVisible = true;
                    }
                    else if (CurrentContentFeedItem.ContentLayout == FeedContentLayoutVariant.Layout2)
                    {
                        IsContent2OverlayVisible = true;
                    }
                }
                else if (feedItem.FeedItemType == FeedItemType.Promotion)
                {
                    Analytics.Instance.OnNavigateTo("PromotionPage", $"{feedItem.FeedItemText}");
                    // The page receives the item's position in the feed service's current list,
                    // not its Id. IndexOf returns -1 if the tapped item is not in that list.
                    await Shell.Current.GoToAsync($"PromotionPage?FeedItemId={_feedApiService.FeedItemsList.IndexOf(feedItem)}");
                }
                else if (feedItem.FeedItemType == FeedItemType.AppLink)
                {
                    Analytics.Instance.OnNavigateTo($"AppLink: {feedItem.LinkUrl}", $"{feedItem.FeedItemText}");
                    if (!string.IsNullOrEmpty(feedItem.LinkUrl))
                    {
                        // Launcher passes the URL to whichever app on the device handles it.
                        await Launcher.OpenAsync(feedItem.LinkUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public ICommand OnContentLinkTappedCommand
        {
            get
            {
                return new Command<string>(OnContentLinkTappedCommandAction);
            }
        }

        private async void OnContentLinkTappedCommandAction(string url)
        {
            var tag = $"{this}.OnContentLinkTappedCommandAction";
            try
            {
                if (url.StartsWith("real://"))
                {
                    _serviceManager.OpenDeeplinkUri(url);
                    return;
                }

                await Browser.OpenAsync(url);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public ICommand OnCloseTappedCommand
        {
            get
            {
                return new Command(OnCloseTappedCommandAction);
            }
        }

        /// <summary>
        /// Hides both overlays and every link and image row, restoring the state the next Content
        /// tap expects. CurrentContentFeedItem keeps its last value.
        /// </summary>
        private void OnCloseTappedCommandAction()
        {
            var tag = $"{this}.OnCloseTappedCommand";
            try
            {
                IsContent1OverlayVisible = false;
                IsContent2OverlayVisible = false;
                IsContentLink1Visible = false;
                IsContentLink2Visible = false;
                IsContentLink3Visible = false;
                IsContentLink4Visible = false;
                IsContentBodyImageVisible = false;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public ICommand OnFooterTappedCommand
        {
            get
            {
                return new Command(OnFooterTappedCommandAction);
            }
        }

        private async void OnFooterTappedCommandAction()
        {
            var tag = $"{this}.OnFooterTappedCommandAction";
            try
            {
                // IsTapped prevents a second push of the store detail page while the first push is
                // still being awaited. It is cleared when the push completes or fails.
                if (IsTapped)
                {
                    return;
                }

                IsTapped = true;
                Analytics.Instance.OnNavigateTo("StoreDetailPage");

                // The page instance is resolved from Ioc.Default on each tap.
                await Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<StoreDetailPage>()!);

                IsTapped = false;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
                IsTapped = false;
            }
        }

        private void OnMyStoreChanged(MyStoreChangedEvent e)
        {
            var tag = $"{this}.OnMyStoreChanged";
            try
            {
                // The event's store replaces MyStore, then the offers flag and the store tag are
                // refreshed for it. A null Store throws when Bkz is read for the tag, and the
                // exception is only tracked.
                MyStore = e.Store;
                CheckHasOffers();
                _serviceManager.SetOneSignalTag("bkz", MyStore.Bkz);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        private void OnStoreUpdateReceived(StoreUpdateEvent e)
        {
            var tag = $"{this}.OnStoreUpdateReceived";
            try
            {
                // The event's contents are not read. The offers flag is simply rechecked for the
                // current MyStore.
                CheckHasOffers();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        private void OnFeedItemsUpdatedEvent(FeedItemsUpdatedEvent e)
        {
            var tag = $"{this}.OnFeedItemsUpdatedEvent";
            try
            {
                // The list is read again from the feed service. The explicit notification forces a
                // rebind even when the service returns the same list instance, in which case
                // SetProperty raises nothing.
                FeedItemsList = _feedApiService.FeedItemsList;
                OnPropertyChanged(nameof(FeedItemsList));
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void OnConnectivityChanged(object sender, EventArgs e)
        {
            var tag = $"{this}.OnConnectivityChanged";
            try
            {
                CheckInternetConnectivity();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void OnStoreCatalogReceived(StoreCatalogReceivedEvent e)
        {
            var tag = $"{this}.OnStoreCatalogReceived";
            try
            {
                // Only the first flyer's ImageIntroURL is used. With no flyers, the previous
                // teaser URI stays. An exception, such as a null catalog, clears the URI so the
                // placeholder image shows.
                if (_weeklyOffersService.StoreCatalogInstance.Catalog.Flyers != null && _weeklyOffersService.StoreCatalogInstance.Catalog.Flyers.Any())
                {
                    WeeklyOffersTeaserUri = _weeklyOffersService.StoreCatalogInstance.Catalog.Flyers.FirstOrDefault().ImageIntroURL ?? null;
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
                WeeklyOffersTeaserUri = null;
            }
        }

        private void OnUpdateAvailable(UpdateAvailableEvent obj)
        {
            var tag = $"{this}.OnUpdateAvailable";
            try
            {
                if (obj != null)
                {
                    var versionInfo = obj.VersionInfo;
                    // Build numbers are compared as integers. For example, an update with
                    // BuildNumber "215" against AppInfo.BuildString "214" counts as newer, while
                    // equal or lower builds do nothing. Non-numeric strings make int.Parse throw,
                    // which is tracked and skips any prompt.
                    var currentBuildNumber = int.Parse(AppInfo.BuildString);

                    if (int.Parse(versionInfo.BuildNumber) > currentBuildNumber)
                    {
                        // Mandatory updates navigate to the MandatoryUpdate route whatever
                        // _updateNoticeDisplayed holds. A null Mandatory value throws on .Value
                        // and is tracked.
                        if (versionInfo.Mandatory.Value)
                        {
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                Analytics.Instance.OnNavigateTo("MandatoryUpdate");
                                await Shell.Current.GoToAsync("MandatoryUpdate");
                            });
                        }
                        else
                        {
                            if (!_updateNoticeDisplayed)
                            {
                                MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    try
                                    {
                                        _updateNoticeDisplayed = true;
                                        // DisplayActionSheet takes the title, cancel and
                                        // destruction button texts and returns the text of the
                                        // chosen button, so the answer is detected by comparing it
                                        // with the Yes resource string. The title starts with the
                                        // offered version number.
                                        var action = await Application.Current.MainPage.DisplayActionSheet(
                                                $"Version {versionInfo.VersionNumber} {(string)Application.Current.Resources["ViewsDashboardUpdatePromptTitle"]}",
                                                (string)Application.Current.Resources["ViewsDashboardUpdatePromptAnswerNo"],
                                                (string)Application.Current.Resources["ViewsDashboardUpdatePromptAnswerYes"]);


                                        if (action == (string)Application.Current.Resources["ViewsDashboardUpdatePromptAnswerYes"])
                                        {
                                            // On Android the manufacturer string picks the target:
                                            // the one manufacturer checked here gets a browser
                                            // page, and every other Android device opens the store
                                            // listing. iOS opens its own store listing, and other
                                            // platforms do nothing.
                                            if (DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                                            {
                                                await Browser.OpenAsync("https://updates.example/huawei");
                                            }

                                            if (DeviceInfo.Platform == DevicePlatform.Android && !DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                                            {
                                                CrossStoreReview.Current.OpenStoreListing("YOUR_ANDROID_APP_ID");
                                            }

                                            if (DeviceInfo.Platform == DevicePlatform.iOS)
                                            {
                                                CrossStoreReview.Current.OpenStoreListing("YOUR_IOS_APP_ID");
                                            }
                                        }
                                        // Cleared after any answer, including a dismissal, so a
                                        // later event can prompt again. If an exception occurs
                                        // before this line, the flag stays set and no further
                                        // optional prompt appears.
                                        _updateNoticeDisplayed = false;
                                    }
                                    catch (Exception ex)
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

        private void OnCouponsAvailable(CouponsAvailableEvent e)
        {
            var tag = $"{this}.OnCouponsAvailable";
            try
            {
                if (e != null)
                {
                    // The event's count becomes the new state. For example, 3 coupons give
                    // HasCoupons true and IsCouponVisible true, while 0 gives both false. A null
                    // event resets to the empty state.
                    CouponState = new CouponStatusModel
                    {
                        CouponsAvailable = e.CouponsAvailable,
                        HasCoupons = e.CouponsAvailable > 0 ? true : false,
                        IsMyFamily = e.IsMyFamily
                    };

                    if (CouponState.HasCoupons)
                    {
                        IsCouponVisible = true;
                    }
                    else
                    {
                        IsCouponVisible = false;
                    }
                    OnPropertyChanged(nameof(IsCouponVisible));
                }
                else
                {
                    CouponState = new CouponStatusModel
                    {
                        CouponsAvailable = 0,
                        HasCoupons = false,
                        IsMyFamily = false
                    }; ;
                    IsCouponVisible = false;
                }
                
                // The header row is 410 with coupons and 290 without, and the total adds the
                // teaser row. For example, 3 coupons with a 250 teaser row give 660, and no
                // coupons with the 50 row of a store without offers give 340.
                if (CouponState.HasCoupons)
                {
                    HeaderContentRowHeight = 410;
                }
                else
                {
                    HeaderContentRowHeight = 290;
                }
                OnPropertyChanged(nameof(HeaderContentRowHeight));
                // Reads TeaserRowHeight as CheckHasOffers last set it. CheckHasOffers applies its
                // value later on the main thread and recomputes the same sum, so the total matches
                // in either order.
                HaederTotalHeight = TeaserRowHeight.Value + HeaderContentRowHeight.Value;
                OnPropertyChanged(nameof(HaederTotalHeight));
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void SetWeeklyOffersText()
        {
            var tag = $"{this}.SetWeeklyOffersText";
            try
            {
                // Uses local time. Monday to Wednesday are moved three days forward before the
                // week number is computed, with weeks starting on Monday and week 1 being the
                // first week with at least four days in the year. For example, a Tuesday in week 7
                // becomes the Friday of the same week, giving "Wochenprospekt 07".
                DateTime date = DateTime.Now;
                DayOfWeek weekday = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(date);
                if (weekday >= DayOfWeek.Monday && weekday <= DayOfWeek.Wednesday)
                {
                    date = date.AddDays(3.0);
                }
                string weekNr = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();

                // Single-digit weeks get a leading zero, so week 7 shows as 07 while week 12 is
                // unchanged.
                if (weekNr.Length < 2) weekNr = "0" + weekNr;
                WeeklyOffersText = "Wochenprospekt " + weekNr;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void CheckInternetConnectivity()
        {
            var tag = $"{this}.CheckInternetConnectivity";
            try
            {
                // Only full internet access counts as online. ConstrainedInternet, Local and None
                // all set IsOnline to false.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    IsOnline = false;
                }
                else
                {
                    IsOnline = true;
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void CheckHasOffers()
        {
            var tag = $"{this}.CheckHasOffers";
            try
            {
                // The lookup runs on the calling thread, and the bound properties are then set on
                // the main thread. A store without offers gets the 50 teaser row, otherwise 250,
                // and HaederTotalHeight is recomputed there with the current header row.
                var isStoreWithoutOffers = _storeUpdateService.StoreWithoutOffers(MyStore.Bkz);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (isStoreWithoutOffers)
                    {
                        HasOffers = false;
                        TeaserRowHeight = 50;
                    }
                    else
                    {
                        HasOffers = true;
                        TeaserRowHeight = 250;
                    }
                    HaederTotalHeight = TeaserRowHeight.Value + HeaderContentRowHeight.Value;
                    OnPropertyChanged(nameof(HaederTotalHeight));
                });
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        private void UpdateWeeklyOffersTeaserSource()
        {
            // Null or empty URIs show the bundled placeholder_error.png image.
            if (string.IsNullOrEmpty(WeeklyOffersTeaserUri))
            {
                WeeklyOffersTeaserSource = ImageSource.FromFile("placeholder_error.png");
            }
            else
            {
                var uriString = WeeklyOffersTeaserUri;

                if (uriString.StartsWith("http://"))
                {
                    uriString = uriString.Replace("http://", "https://");
                }

                // Downloaded images are cached for five days. A malformed string makes new Uri
                // throw, and this method does not catch it, so the exception reaches the caller.
                // In OnStoreCatalogReceived, that catch then sets the URI to null and the
                // placeholder shows.
                WeeklyOffersTeaserSource = new UriImageSource
                {
                    Uri = new Uri(uriString),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
            }
        }
    }
}
