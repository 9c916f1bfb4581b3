/*
 * Drives the weekly offers screen. It shows the current catalog as page images with a page
 * counter, a header with week and validity dates, an advertisement banner, and an offer list. That
 * list is either paged from the offers API or replaced by one category's products. Content is
 * copied from the storage service when the page appears or when bus events report a downloaded
 * catalog, loaded categories or received ads. The offer list pages through a counter and a
 * threshold: page 1 after a reset, the next page when the threshold command fires, and page 0 to
 * stop paging while a single category is shown.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Devices;
using renbetro.Services.AdvertisementApi.Models;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Services.Language;
using renbetro.Services.StoreInfo;
using renbetro.Services.Storage;
using renbetro.Services.WeeklyOffers;
using renbetro.Services.WeeklyOffers.Models;
using VelreVel.AppBackend.Api;
using System.ComponentModel;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EventBus.Maui;
using Real.AppAnalytics;
using VelreVel.AppBackend.Model;
using renbetro.Resources.Strings;
using renbetro.Services.Manager;
using Category = renbetro.Services.WeeklyOffers.Models.Category;

namespace renbetro.Customer.WeeklyOffers.ViewModels;

public partial class WeeklyOffersPageViewModel : ViewModelBase
{
    #region Services & Subscriptions

    /// <summary>
    /// Injected in the constructor and only read afterwards. The storage service is the source of
    /// the catalog, store, culture, categories and ads that this view model copies into bindable
    /// properties.
    /// </summary>
    private IStorageService            _storageService;
    private IWeeklyOffersService       _weeklyOffersService;
    private ILanguageService           _languageService;
    private IStoreSearchService        _storeSearchService;
    private OffersApiInterface         _offersApi;
    private IServiceManager            _serviceManager;

    #endregion
    
    #region Events/Subscriptions
    
    /// <summary>
    /// Handles returned by the message bus. Only StoresReceivedEventSub is released in this class,
    /// from inside its own handler, so it works as a one-shot listener.
    /// </summary>
    private EventBus.Maui.Interfaces.ISubscription<CurrentCatalogDownloadedEvent> CurrentCatalogDownloadedSub;
    private EventBus.Maui.Interfaces.ISubscription<CatalogPageSelectedEvent> CatalogPageSelectedSub;
    private EventBus.Maui.Interfaces.ISubscription<AdsReceivedEvent> AdsReceivedSub;
    private EventBus.Maui.Interfaces.ISubscription<AllOffersCategoriesLoadedEvent> AllOffersCategoriesLoadedSub;
    private EventBus.Maui.Interfaces.ISubscription<StoresReceivedEvent> StoresReceivedEventSub;
    private EventBus.Maui.Interfaces.ISubscription<NavigatedEvent> NavigatedEventSub;

    #endregion

    #region Bindings/Properties

    [ObservableProperty]
    private string headerLabelText;

    [ObservableProperty]
    private bool pageCountIsVisible;

    /// <summary>
    /// Backing field for the zero-based carousel position. The setter also drives the one-based
    /// label the user sees.
    /// </summary>
    private int _currentPagePosition;
    public int CurrentPagePosition
    {
        get => _currentPagePosition;
        set
        {
            // Logs every assignment, including repeated values, before SetProperty decides whether
            // anything changed.
            Track.Info($"RealServices.Features.WeeklyOffers.ViewModels.WeeklyOffersPageViewModel.CurrentPagePosition", $"CurrentPagePosition = {value}");
            SetProperty(ref _currentPagePosition, value);
            // The label is one-based: position 0 shows page 1 and position 4 shows page 5. It is
            // recomputed even when SetProperty found no change.
            CurrentPagePositionLabel = _currentPagePosition + 1;
        }
    }

    [ObservableProperty]
    private Category selectedCategory;

    [ObservableProperty]
    private List<Category> offersCategories;

    [ObservableProperty]
    private ObservableCollection<Product> allOffersProducts;

    /// <summary>
    /// Bound threshold for loading more offers. ResetFilter and successful page loads set it to 2.
    /// The threshold command sets it to -1 while a page is requested. It stays -1 after a page
    /// returns no offers or a load fails, so paging stops there.
    /// </summary>
    [ObservableProperty]
    private int currentCatalogProductsTreshold;

    /// <summary>
    /// One-based number of the last requested offers page. The value 0 marks category mode, where
    /// both the threshold command and LoadOffersForPage do nothing.
    /// </summary>
    [ObservableProperty]
    private int currentCatalogProductsPage;

    [ObservableProperty]
    private bool isBusy;

    [ObservableProperty]
    private bool isAdsAvailable;

    [ObservableProperty]
    private int currentPagePositionLabel;

    /// <summary>
    /// Set once in Initialize to the screen width in device-independent units; for example, 1080
    /// pixels at density 2.75 give about 392.7.
    /// </summary>
    [ObservableProperty]
    private double weeklyCarouselViewHeight;
    
    [ObservableProperty] 
    private Catalog currentCatalog;
    
    [ObservableProperty] 
    private Services.AdvertisementApi.Models.Advertisements currentAdvertisements;
    
    [ObservableProperty] 
    private AdvertisementModel currentAdvertisement;
    
    [ObservableProperty] 
    private ObservableCollection<Product> currentCatalogProducts;
    
    [ObservableProperty] 
    private bool isOnline;
    
    [ObservableProperty] 
    private bool hasLoaded;
    
    [ObservableProperty] 
    private bool hasCategories;
    
    [ObservableProperty] 
    private string categoryFilterLabelText;
    
    /// <summary>
    /// One cached image source per catalog page, in page order. The list is replaced as a whole
    /// rather than edited in place.
    /// </summary>
    [ObservableProperty]
    private List<ImageSource> pageImages;
    
    /// <summary>
    /// Set true by the deep-link store prompt and by navigation to the product details page. This
    /// class never sets it back to false.
    /// </summary>
    [ObservableProperty]
    private bool storeChange;
    
    /// <summary>
    /// True only while the deep-link store-change prompt is being shown and answered.
    /// </summary>
    [ObservableProperty]
    private bool isStoreChanging;
    #endregion

    #region Constructors

    /// <summary>
    /// Any exception during setup is logged and swallowed, so the instance can exist with missing
    /// subscriptions or defaults. PageCountIsVisible is set false after Initialize because only
    /// SetHeaderLabelText turns the counter on.
    /// </summary>
    public WeeklyOffersPageViewModel(IStorageService storageService, 
        IWeeklyOffersService weeklyOffersService,
        IStoreSearchService storeSearchService,
        ILanguageService languageService,
        OffersApiInterface offersApi,
        IServiceManager serviceManager) : base()
    {
        try
        {
            _storageService      = storageService;
            _weeklyOffersService = weeklyOffersService;
            _languageService     = languageService;
            _storeSearchService  = storeSearchService;
            _offersApi           = offersApi;
            _serviceManager      = serviceManager;
            
            Initialize();

            PageCountIsVisible = false;
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.ctor", ex);
        }
    }

    #endregion

    #region Initialization & Startup/Destroy

    /// <summary>
    /// Subscribes first and then sets defaults. Setting CurrentPagePosition to 0 goes through its
    /// setter, so the label starts at 1. A missing resource key throws at the dictionary lookup and
    /// skips the remaining defaults.
    /// </summary>
    private void Initialize()
    {
        try
        {
            SubscribeEvents();

            HasLoaded = false;

            PageImages = new List<ImageSource>();

            OffersCategories = new List<Category>();
            CurrentPagePosition = 0;
            
            CategoryFilterLabelText = (string)Application.Current.Resources["ViewsWeeklyOffersPageCategoryFilterLabelDefaultText"];
            
            // Dividing pixel width by density gives device-independent width, so the carousel is
            // as tall as the screen is wide.
            WeeklyCarouselViewHeight = (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.Initialize", ex);
        }
    }

    /// <summary>
    /// Hooks the platform connectivity event and five bus events. A catalog download goes through
    /// PrepareContent, which rebuilds only when the catalog's Bkz differs from the one shown.
    /// </summary>
    private void SubscribeEvents()
    {
        try
        {
            Connectivity.ConnectivityChanged += OnConnectivityChanged;

            CurrentCatalogDownloadedSub = MessageBus.Instance.Subscribe<CurrentCatalogDownloadedEvent>((e) => {
                PrepareContent();
            });
            CatalogPageSelectedSub = MessageBus.Instance.Subscribe<CatalogPageSelectedEvent>(OnCatalogPageSelected);
            AdsReceivedSub = MessageBus.Instance.Subscribe<AdsReceivedEvent>(OnAdsReceived);
            AllOffersCategoriesLoadedSub = MessageBus.Instance.Subscribe<AllOffersCategoriesLoadedEvent>(OnAllOffersCategoriesLoaded);
            NavigatedEventSub = MessageBus.Instance.Subscribe<NavigatedEvent>(OnNavigatedEvent);
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.SubscribeEvents", ex);
        }
    }

    #region Initial Methods
    
    /// <summary>
    /// Shows the overlay first; the loading paths in PrepareContent and LoadOffersForPage, or an
    /// offline result, hide it again. With no stored catalog, it shows a placeholder header and
    /// clears the list. Copying the null catalog makes the next PrepareContent call see
    /// CurrentCatalog as null and rebuild in full.
    /// </summary>
    public void OnAppearing()
    {
        try
        {
            ShowLoadingOverlay();

            CheckInternetConnectivity();

            if (_storageService.CurrentCatalog == null)
            {
                PageCountIsVisible = false;
                HeaderLabelText = "Daten werden geladen...";
                CurrentCatalogProducts = null;
                CurrentCatalog = _storageService.CurrentCatalog;
            }
            else
            {
                PrepareContent();
            }
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.OnAppearing", ex);
        }
    }

    /// <summary>
    /// Compares the shown catalog with the stored one by Bkz. A new or different catalog is rebuilt
    /// on a background task in a fixed order: catalog, header, page images, ads and categories. The
    /// offer list then restarts from page 1 and the overlay is hidden. For the same catalog, a
    /// pending refresh flag triggers a category download; otherwise the page is marked loaded at
    /// once.
    /// </summary>
    private void PrepareContent()
    {
        try
        {
            // When CurrentCatalog is null, the second test is skipped, so a first load never reads
            // the stored Bkz here.
            if ( CurrentCatalog == null || !CurrentCatalog.Bkz.Equals(_storageService.CurrentCatalog.Bkz) )
            {
                // The task is not awaited, and the surrounding try does not see exceptions thrown
                // inside it. The methods of this class that it calls each catch their own.
                _ = Task.Run( () =>
                {
                    CurrentCatalog = _storageService.CurrentCatalog;
                    SetHeaderLabelText();
                    UpdateCatalogPages();
                    InitializeAdvertisements();
                    InitializeAllOffersCategories();
                    ResetFilter();
                    HasLoaded = true;
                    HideLoadingOverlay();
                } );
            }
            else
            {
                // The overlay stays up on this branch. LoadOffersForPage hides it when it finds
                // OffersRequireRefresh still set, and then clears the flag.
                if (_storageService.OffersRequireRefresh)
                {
                    _weeklyOffersService.DownloadAllOfferCategories();
                }
                else
                {
                    HasLoaded = true;
                    HideLoadingOverlay();
                }
            }
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.PrepareContent", ex);
        }
    }

    /// <summary>
    /// Builds the new list first and assigns it once. A malformed page URL throws before the
    /// assignment, so the previous images stay. Each image is cached for five days (TimeSpan of 5
    /// days, 0 hours).
    /// </summary>
    private void UpdateCatalogPages()
    {
        try
        {
            List<ImageSource> images = new List<ImageSource>();

            foreach (PageModel page in CurrentCatalog.Pages.ToList())
            {
                UriImageSource image = new UriImageSource
                {
                    Uri = new Uri(page.ImageUrl),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
         
                images.Add(image);
            }

            PageImages = images;
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.UpdateCatalogPages", ex);
        }
    }
    
    /// <summary>
    /// Produces text such as " KW 07 - dd.MM. - dd.MM.yyyy" with a leading space. Single-digit
    /// weeks get a zero, so 7 becomes 07 while 15 stays 15. It also turns on the page counter,
    /// which the constructor and OnAppearing turn off.
    /// </summary>
    private void SetHeaderLabelText()
    {
        try
        {
            string validFromDateString = CurrentCatalog.ValidFromDate.ToString("dd.MM.") ?? "";
            string validUntilDateString = CurrentCatalog.ValidUntilDate.ToString("dd.MM.yyyy") ?? "";
            string week = "KW " ;
            if (CurrentCatalog.Week.ToString().Length < 2)
            {
                week += "0";
            }

            week += CurrentCatalog.Week.ToString();

            HeaderLabelText = $" {week} - {validFromDateString} - {validUntilDateString}";

            PageCountIsVisible = true;
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.SetHeaderLabelText", ex);
        }
    }

    /// <summary>
    /// Only full Internet access counts as online; values such as ConstrainedInternet or Local set
    /// IsOnline false. Going offline hides the overlay that OnAppearing showed.
    /// </summary>
    public void CheckInternetConnectivity()
    {
        try
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                IsOnline = false;

                HideLoadingOverlay();
            }
            else
            {
                IsOnline = true;
            }
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.CheckInternetConnectivity", ex);
        }
    }

    /// <summary>
    /// Handles a deep link that names a store. An empty value, or the store already chosen, ends
    /// here. Otherwise the user is asked whether to switch. On yes, a one-shot StoresReceivedEvent
    /// listener is registered before the store list is requested, so a reply published during
    /// GetAllStores is still received. The listener saves the store whose Bkz matches, then
    /// unsubscribes itself whether or not one matched.
    /// </summary>
    public async void ReceivedNewStoreBkz(string bkz)
    {
        string TAG = $"{this}.ReceivedNewStoreBkz";

        try
        {
            if (string.IsNullOrEmpty(bkz)) return;
     
            if (_storageService.MyStore.Bkz.Equals(bkz))
            {
                return;
            }
            
            IsStoreChanging = true;

                        // Logs the deep-link store before asking, so the event is recorded even
                        // when the user declines.
                        Analytics.Instance.OnCustomEvent(CustomEvents.WeeklyOffersWhatsAppDeepLink,
                new Dictionary<string, string>
                    { { CustomEventProperties.StoreBKZ ?? "", bkz },
                    });

            StoreChange = true;
            
            // The action sheet returns the tapped button's text. Only an exact match with the
            // localized yes text counts as consent; cancel or dismissal fall through.
            var result = await Application.Current.MainPage.DisplayActionSheet(
                _languageService.GetResource("ViewsWeeklyOffersPageDeeplinkStoreChangeTitle"),
                _languageService.GetResource("ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerNo"), null,
                _languageService.GetResource("ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerYes"));

            if ( result == _languageService.GetResource("ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerYes") )
            {
                StoresReceivedEventSub = MessageBus.Instance
                    .Subscribe<StoresReceivedEvent>((e) => {
                        if (e != null && e.Stores != null && e.Stores.Any())
                        {
                            renbetro.Services.StoreInfo.Models.Store store = e.Stores.Where(s => s.Bkz == bkz).FirstOrDefault();
                            
                            if (store != null)
                            {
                               _storageService.SaveMyStore(store);
                            }
                        }
                        
                        MessageBus.Instance.UnSubscribe<StoresReceivedEvent>(StoresReceivedEventSub);
                    });
                _storeSearchService.GetAllStores();
            }

            // Cleared as soon as the prompt is answered, not when the store list arrives, because
            // GetAllStores is called without await.
            IsStoreChanging = false;
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    /// <summary>
    /// Shows the first stored offers advertisement, or clears the banner when the list is empty.
    /// </summary>
    private void InitializeAdvertisements()
    {
        try
        {
            CurrentAdvertisements = _storageService.CurrentOfferAdvertisements;
            
            if ( CurrentAdvertisements.Items.Count != 0 )
            {
                IsAdsAvailable = true;
                OnPropertyChanged(nameof(IsAdsAvailable));

                CurrentAdvertisement = CurrentAdvertisements.Items[0];
                OnPropertyChanged(nameof(CurrentAdvertisement));
            }
            else
            {
                IsAdsAvailable = false;
                OnPropertyChanged(nameof(IsAdsAvailable));

                CurrentAdvertisement = null;
                OnPropertyChanged(nameof(CurrentAdvertisement));
            }
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.InitializeAdvertisements", ex);
        }
    }

    /// <summary>
    /// Builds the category list with a synthetic default category at index 0, marked selected and
    /// with id 00000000, which SetOffersCategoryById treats as showing all offers. Stored
    /// categories follow, sorted by Pos. HasCategories is true only when at least one stored
    /// category exists; for example, 1 default plus 3 stored gives 4 entries.
    /// </summary>
    public void InitializeAllOffersCategories()
    {
        try
        {
            Category mutterCategory = new Category()
            {
                Title = (string)Application.Current.Resources["ViewsWeeklyOffersPageDefaultCategoryTitle"],
                TitleLabel = (string)Application.Current.Resources["ViewsWeeklyOffersPageDefaultCategoryTitle"],
                IsSelectedItem = true,
                Id = "00000000",
            };

            SelectedCategory = mutterCategory;
            // The filter label reads SelectedCategory.Title, so the selection is assigned before
            // the label is set.
            SetCategoryFilterLabelText(SelectedCategory.Title);
            
            List<Category> offersCategories = new List<Category>();
            
            offersCategories.Add(mutterCategory);
            offersCategories.AddRange(_storageService.AllOffersCategories.OrderBy(c => c.Pos));
            OffersCategories = offersCategories;
            SelectedCategory = mutterCategory;

            if (offersCategories.Count > 1)
            {
                HasCategories = true;
            }
            else
            {
                HasCategories = false;
            }
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.InitializeAllOffersCategories", ex);
        }
    }

    /// <summary>
    /// Starts a fresh collection at page 1 with threshold 2. LoadOffersForPage is async void and
    /// returns here at its first awaited call. CurrentCatalogProducts is therefore bound to the
    /// still-empty collection, which fills as page 1 arrives on the main thread.
    /// </summary>
    public void ResetFilter()
    {
        try
        {
            AllOffersProducts = new ObservableCollection<Product>();

            CurrentCatalogProductsPage = 1;
            CurrentCatalogProductsTreshold = 2;

            LoadOffersForPage(CurrentCatalogProductsPage);
            
            CurrentCatalogProducts = AllOffersProducts;
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.ResetFilter", ex);
        }
    }

    /// <summary>
    /// Requests one page of offers for the current store. English cultures send the full culture
    /// name (en-GB), while others send only the two-letter code (de-DE sends de). Results are
    /// appended on the main thread. The first successful load after a refresh request clears the
    /// flag and hides the overlay. A null response adds nothing and leaves the threshold as it was.
    /// </summary>
    public async void LoadOffersForPage(int page)
    {
        string TAG = $"{this}.LoadOffersForPage";

        try
        {
            // Page 0 means category mode, so nothing is loaded for it.
            if (page <= 0) return;

            Track.Info(TAG, $"Loading offers for page {page}");

            string currentLanguageCode = "";
            
            if ( _storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en") ) 
                currentLanguageCode = _storageService.CurrentCulture.Name;
            else
                currentLanguageCode = _storageService.CurrentCulture.TwoLetterISOLanguageName;
            
            var products = AllOffersProducts; // the list this load is for: a reset meanwhile starts a new one
            QualaLia.Schemas.Offers.OffersSchema offers = await _offersApi.GetOffers(_storageService.MyStore.Bkz, page, currentLanguageCode);

            if (offers != null && offers.Result != null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    foreach (QualaLia.Schemas.Offers.Angebote offer in offers.Result.Angebote)
                    {
                        products.Add(new Product(offer));
                    }

                    // Reopens the threshold only for the latest requested page. For example,
                    // suppose ResetFilter set the counter back to 1 while page 3 was loading. The
                    // late page 3 reply fills the old collection and leaves the threshold alone.
                    if (offers.Result.Angebote.Any() && CurrentCatalogProductsPage == page)
                        CurrentCatalogProductsTreshold = 2;
                    
                    if (_storageService.OffersRequireRefresh)
                    {
                        _storageService.OffersRequireRefresh = false;
                        HideLoadingOverlay();
                    }
                });
            }
        }
        catch(Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    /// <summary>
    /// Switches the list between one category and all offers. A real id downloads that category's
    /// products. If any arrive, they replace the list, and the page counter goes to 0 so scrolling
    /// loads nothing more. The category's own ad replaces the banner when the category has an
    /// image. The default id, or an empty id, restores the full paged list and the stored ads.
    /// </summary>
    public async void SetOffersCategoryById(string id)
    {
        string TAG = $"{this}.SetOffersCategoryById";

        try
        {
            if (!string.IsNullOrEmpty(id) && !id.Equals("00000000"))
            {
                List<Product> offerProducts = await _weeklyOffersService.DownloadSingleCategoryProducts(id);
            
                if (offerProducts != null && offerProducts.Any())
                {
                    // Matches by id against the current list; the first match wins.
                    SelectedCategory = OffersCategories.Where(c => c.Id.Equals(id)).FirstOrDefault();

                    SetCategoryFilterLabelText(SelectedCategory.Title);
                
                    CurrentCatalogProducts = new ObservableCollection<Product>();

                    foreach (Product offerProduct in offerProducts)
                    {
                        CurrentCatalogProducts.Add(offerProduct);
                    }

                    CurrentCatalogProductsPage = 0;

                    // Without a category image, the previously shown ad stays in place.
                    if (!string.IsNullOrEmpty(SelectedCategory.MobileAdImage))
                    {
                        IsAdsAvailable = true;
                        OnPropertyChanged(nameof(IsAdsAvailable));

                        var adModel = new AdvertisementModel
                        {
                            Layout = FeedItemLayoutVariant.TextBelow,
                            ImageUrl = SelectedCategory.MobileAdImage,
                            Link = SelectedCategory.MobileAdUrl,
                        };

                        CurrentAdvertisement = adModel;

                        OnPropertyChanged(nameof(CurrentAdvertisement));
                    }

                }

                // Logged even when the download returned nothing. In that case, SelectedCategory
                // and its title are still the previous selection.
                Analytics.Instance.OnCustomEvent(CustomEvents.WeeklyOffersCategoryChanged,
                    new Dictionary<string, string>
                        { { CustomEventProperties.WeeklyOffersCategory ?? "", SelectedCategory.Title },
                        });
            }
            else
            {
                SelectedCategory = new Category()
                {
                    Title = (string)Application.Current.Resources["ViewsWeeklyOffersPageDefaultCategoryTitle"],
                    TitleLabel = (string)Application.Current.Resources["ViewsWeeklyOffersPageDefaultCategoryTitle"],
                    IsSelectedItem = true,
                    Id = "00000000",
                };

                SetCategoryFilterLabelText(SelectedCategory.Title);

                InitializeAdvertisements();
                ResetFilter();
            }
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    private void SetCategoryFilterLabelText(string text)
    {
        // The text is the localized prefix, then ": ", then the title of SelectedCategory, so
        // callers set SelectedCategory before calling.
        CategoryFilterLabelText =  (string)Application.Current.Resources["ViewsWeeklyOffersPageCategoryText"] + ": " + SelectedCategory.Title;
    }
    #endregion

    #region Commands
    
    /// <summary>
    /// Receives the CarouselView itself as the parameter; anything else is ignored.
    /// </summary>
    public ICommand CarouselViewPositionChangedCommand => new Command(CarouselViewPositionChangedCommandAction);

    private void CarouselViewPositionChangedCommandAction(object obj)
    {
        try
        {
            if (obj is not CarouselView carouselView)
                return;
            
            CurrentPagePosition = carouselView.Position; 
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.CarouselViewPositionChangedCommandAction", ex);
        }
    }
    
    public ICommand CurrentCatalogProductsTresholdReachedCommand => new Command(CurrentCatalogProductsTresholdReachedAction);

    /// <summary>
    /// No new page is requested while busy or in category mode (page 0). The threshold goes to -1
    /// before the request. The counter is incremented before the call, so page 1 becomes 2 and page
    /// 2 is requested.
    /// </summary>
    private void CurrentCatalogProductsTresholdReachedAction(object obj)
    {
        if (IsBusy || CurrentCatalogProductsPage <= 0) return;

        CurrentCatalogProductsTreshold = -1;
        LoadOffersForPage(++CurrentCatalogProductsPage);
    }
    
    public ICommand OnAdsItemTapped => new Command(OnAdsItemTappedAction);
    
    /// <summary>
    /// Dispatches on the current ad's type, logging the ad's position first. Web links open in the
    /// browser, deep links are resolved and processed by the service manager, and app links go to
    /// the launcher. Other types do nothing.
    /// </summary>
    private async void OnAdsItemTappedAction()
    {
        string TAG = $"{this}.OnAdsItemTappedAction";
        try
        {
            var currentAdItem = CurrentAdvertisement;

            if (currentAdItem == null) return;
         
            if (currentAdItem.FeedItemType == FeedItemType.WebLink)
            {
                Analytics.Instance.OnNavigateTo($"Browser: {currentAdItem.Link}", currentAdItem.Position);                
                
                await Browser.OpenAsync(currentAdItem.Link);
                return;
            }

            if (currentAdItem.FeedItemType == FeedItemType.DeepLink)
            {
                Analytics.Instance.OnNavigateTo($"DeepLink: {currentAdItem.Link}", currentAdItem.Position);
                var deeplink = _serviceManager.GetDeeplinkUriByTarget(currentAdItem.Link);
                _serviceManager.ProcessDeeplink(deeplink);
                
                return;
            }

            if (currentAdItem.FeedItemType == FeedItemType.AppLink)
            {
                Analytics.Instance.OnNavigateTo($"AppLink: {currentAdItem.Link}", currentAdItem.Position);
                await Launcher.OpenAsync(currentAdItem.Link);
                return;
            }
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }
    
    public ICommand OpenCategorySelectionCommand => new Command(OpenCategorySelectionAction);

    /// <summary>
    /// The sheet runs on the main thread and lists category titles in list order. The tapped title
    /// is mapped back to the first category with that title. Cancel or dismissal (a null result)
    /// changes nothing.
    /// </summary>
    private void OpenCategorySelectionAction()
    {
        try
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                string result = await Application.Current.MainPage.DisplayActionSheet(
                    (string)Application.Current.Resources["ViewsWeeklyOffersPageActionSheetCategoryTitle"],
                    (string)Application.Current.Resources["ViewsWeeklyOffersPageActionSheetCategoryCancel"], null,
                    OffersCategories.Select(c => c.Title).ToArray());

                if (!string.IsNullOrEmpty(result) && !result.Equals((string)Application.Current.Resources["ViewsWeeklyOffersPageActionSheetCategoryCancel"]))
                {
                    if (!string.IsNullOrEmpty(result) && !result.Equals((string)Application.Current.Resources["ViewsWeeklyOffersPageActionSheetCategoryCancel"]))
                    {
                        Category c = OffersCategories.Where(c => c.Title.Equals(result)).FirstOrDefault();

                        if (c != null)
                        {
                            SetOffersCategoryById(c.Id);
                        }

                    }
                }
            });
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.OpenCategorySelectionAction", ex);
        }
    }

    #endregion

    #region EventActions
    
    /// <summary>
    /// The event's page number is one-based, so page 3 sets position 2. With IsToGoBack, the
    /// current page is also popped from the Shell navigation stack.
    /// </summary>
    public async void OnCatalogPageSelected(CatalogPageSelectedEvent e)
    {
        string TAG = $"{this}.OnCatalogPageSelected";

        try
        {
            CurrentPagePosition = e.PageNumber - 1;

            if (e.IsToGoBack)
            {
                Analytics.Instance.OnNavigateTo($"GoBack", null);
                
                await Shell.Current.Navigation.PopAsync();
            }
        }
        catch(Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    /// <summary>
    /// The event data is wrapped only to read its Position. For "offers", the banner is rebuilt
    /// from the storage service, not from this event's object.
    /// </summary>
    public void OnAdsReceived(AdsReceivedEvent obj)
    {
        string TAG = $"{this}.OnAdsReceived";

        try
        {
            Services.AdvertisementApi.Models.Advertisements advertisements = new(obj.AdsReceivedData);
            
            if ("offers".Equals(advertisements.Position))
                InitializeAdvertisements();
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    /// <summary>
    /// Re-evaluates IsOnline on every platform connectivity change.
    /// </summary>
    public void OnConnectivityChanged(object sender, EventArgs e)
    {
        try
        {
            Console.WriteLine("1");
            CheckInternetConnectivity();
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.OnConnectivityChanged", ex);
        }
    }

    /// <summary>
    /// Rebuilds the categories and returns to the default selection, then reloads the ads, then
    /// restarts the offer list from page 1.
    /// </summary>
    private void OnAllOffersCategoriesLoaded(AllOffersCategoriesLoadedEvent e)
    {
        try
        {
            InitializeAllOffersCategories();
            InitializeAdvertisements();
            ResetFilter();
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.OnAllOffersCategoriesLoaded", ex);
        }
    }

    /// <summary>
    /// Only a navigation to "ProductDetailsPage" sets StoreChange; other targets and null or empty
    /// events are ignored.
    /// </summary>
    private void OnNavigatedEvent(NavigatedEvent e)
    {
        try
        {
            if (e == null || string.IsNullOrEmpty(e.Target))
                return;
            
            if (e.Target.Equals("ProductDetailsPage"))
            {
                StoreChange = true;
            }
        }
        catch (Exception ex)
        {
            Track.Exception($"{this}.OnNavigatedEvent", ex);
        }
    }

    #endregion

    #endregion
}
