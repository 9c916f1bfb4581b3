/*
 * Keeps the weekly catalog and offer data in storage current for the user's selected store. The
 * constructor subscribes to bus events and catalog callbacks, then starts a store catalog fetch
 * when a store is set. When the store catalog arrives, OnStoreCatalogReceived turns its flyers and
 * special catalogs into catalog models and fires CatalogDataReady. OnCatalogDataReady then saves
 * the first store-type catalog as the current one and publishes that it was downloaded. Store
 * changes, stale or foreign catalogs, and missing offers trigger fresh downloads. Offer and
 * category downloads pick a language code from the stored culture and save their results through
 * the storage service.
 */
using EventBus.Maui;

using renbetro.Events;

using QualaLia;
using QualaLia.Models;
using QualaLia.Schemas.Catalog;
using QualaLia.Schemas.Offers;

using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;

using System.Text;

namespace renbetro.Services.WeeklyOffers
{
    public class WeeklyOffersService : IWeeklyOffersService
    {
        private Storage.IStorageService _storageService;
        private OffersApiInterface _offersApi;
        /// <summary>
        /// The bus subscription handles are kept in fields so the subscriptions stay referenced for
        /// as long as the service exists.
        /// </summary>
        private EventBus.Maui.Interfaces.ISubscription<CurrentCatalogLoadedEvent> CurrentCatalogLoadedSub;
        private EventBus.Maui.Interfaces.ISubscription<AllOffersCategoriesLoadedEvent> AllOffersCategoriesSub;
        private EventBus.Maui.Interfaces.ISubscription<AllOffersLoadedEvent> AllOffersLoadedSub;
        private EventBus.Maui.Interfaces.ISubscription<MyStoreChangedEvent> StoreChangedSub;

        public StoreCatalogService StoreCatalogInstance => StoreCatalogService.Instance;

        public CatalogService CatalogInstance => CatalogService.Instance;

        public OffersService OffersInstance => OffersService.Instance;

        List<CatalogModel> Catalogs;

        /// <summary>
        /// The list is reachable only through the interface. OnStoreCatalogReceived replaces it
        /// each time a store catalog arrives.
        /// </summary>
        List<CatalogModel> IWeeklyOffersService.Catalogs { get => Catalogs; set => Catalogs = value; }

        /// <summary>
        /// Suppresses the dashboard notification for the first store catalog received after
        /// construction or after a catalog reset. Every later one is announced.
        /// </summary>
        private bool _notifyDashboard = false;

        public WeeklyOffersService(Storage.IStorageService storageService, OffersApiInterface offersApi)
        {
            _storageService = storageService;
            _offersApi = offersApi;

            // Subscriptions are set up before the fetch below starts, so OnStoreCatalogReceived is
            // attached when the result comes back.
            SubscribeEvents();

            // The fetch needs a store code. With no store or an empty code, nothing is loaded
            // until a MyStoreChangedEvent arrives.
            if (_storageService.MyStore != null && !string.IsNullOrEmpty(_storageService.MyStore.Bkz))
            {
                // Runs in the background without being awaited, so the constructor returns at
                // once.
                Task.Run(() => StoreCatalogInstance.GetStoreCatalog(_storageService.MyStore.Bkz));
            }
        }

        #region Events
        private void SubscribeEvents()
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".SubscribeEvents";
            try
            {
                AllOffersLoadedSub = MessageBus.Instance.Subscribe<AllOffersLoadedEvent>(OnAllOffersLoaded);
                CurrentCatalogLoadedSub = MessageBus.Instance.Subscribe<CurrentCatalogLoadedEvent>(OnCurrentCatalogLoaded);
                StoreChangedSub = MessageBus.Instance.Subscribe<MyStoreChangedEvent>(OnStoreChanged);

                //Catalogs catalog
                CatalogInstance.CatalogDataReady += OnCatalogDataReady;

                //Catalogs store catalog
                StoreCatalogInstance.StoreCatalogReceived += OnStoreCatalogReceived;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// A catalog is valid when it is non-null and the local time lies within ValidFromDate to
        /// ValidUntilDate, with both ends included.
        /// </summary>
        public bool CurrentCatalogIsValid(Models.Catalog catalog)
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".CurrentCatalogIsValid";
            try
            {
                if ((catalog == null) ||
                    (DateTime.Now < catalog.ValidFromDate) ||
                    (DateTime.Now > catalog.ValidUntilDate))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return true;
        }

        /// <summary>
        /// Compares the catalog's store code with the store's code using string.Equals, which is
        /// case-sensitive and ordinal. A null catalog counts as not belonging to the store.
        /// </summary>
        public bool CurrentCatalogIsFromMyStore(Models.Catalog catalog, StoreInfo.Models.Store myStore)
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".CurrentCatalogIsFromMyStore";
            try
            {
                if ((catalog == null) || (!catalog.Bkz.Equals(myStore.Bkz)))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return true;
        }

        /// <summary>
        /// Reloads the store catalog and the offer categories for the newly stored store. Both
        /// tasks start in the background and are not awaited, so they may finish in either order.
        /// </summary>
        public void OnStoreChanged(MyStoreChangedEvent e)
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".OnStoreChanged";
            try
            {
                Task.Run(() => StoreCatalogInstance.GetStoreCatalog(_storageService.MyStore.Bkz));
                Task.Run(() => DownloadAllOfferCategories());
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Nothing is checked when no store is selected. Otherwise an expired catalog, or one from
        /// another store, is discarded and reloaded.
        /// </summary>
        public void OnCurrentCatalogLoaded(CurrentCatalogLoadedEvent e)
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".OnCurrentCatalogLoaded";
            try
            {
                var catalog = e.Catalog;
                if (_storageService.MyStore != null)
                {
                    if (!CurrentCatalogIsValid(catalog) || (!CurrentCatalogIsFromMyStore(catalog, _storageService.MyStore)))
                    {
                        _storageService.DeleteCurrentCatalog();
                        // Resetting the flag means the replacement catalog received next does not
                        // publish StoreCatalogReceivedEvent.
                        _notifyDashboard = false;
                        // Unlike the other calls, this request is made on the handler's own thread
                        // rather than through Task.Run.
                        StoreCatalogInstance.GetStoreCatalog(_storageService.MyStore.Bkz);
                    }
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// The handler is async void, so the bus cannot await it. Exceptions are caught and logged
        /// inside it.
        /// </summary>
        public async void OnAllOffersLoaded(AllOffersLoadedEvent e)
        {
            var tag = $"{this}.OnAllOffersLoaded";
            try
            {
                if (_storageService.MyStore != null)
                {
                    // Offers are downloaded again when none are stored, or when the current
                    // catalog belongs to a different store than the selected one.
                    if (_storageService.AllOffersProducts == null || (!CurrentCatalogIsFromMyStore(_storageService.CurrentCatalog, _storageService.MyStore)))
                    {
                        _storageService.DeleteAllOffers();
                        await DownloadAllOffers();
                    }
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Fetches offers for the selected store, converts each entry to a Models.Product, and
        /// saves the full list, replacing what storage held.
        /// </summary>
        public async Task<bool> DownloadAllOffers()
        {
            var tag = $"{this}.DownloadAllOffers";
            try
            {
                Track.Info(tag, "Downloading all offers");

                // English cultures send the full culture name (for example "en-GB"). All other
                // cultures send only the two-letter code (for example "de"). The same rule is
                // repeated in the two methods below.
                var LangCode = "";
                if (_storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en"))
                {
                    LangCode = _storageService.CurrentCulture.Name;
                }
                else
                {
                    LangCode = _storageService.CurrentCulture.TwoLetterISOLanguageName;
                }

                // The second argument is passed as the fixed value 1.
                var offerItems = await _offersApi.GetOffers(_storageService.MyStore.Bkz, 1, LangCode);

                var allOffers = new List<Models.Product>();
                foreach (var item in offerItems.Result.Angebote)
                {
                    allOffers.Add(new Models.Product(item)); ;
                }

                _storageService.SaveAllOffers(allOffers);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return true;
        }

        /// <summary>
        /// On success, returns the converted products of the category. On any exception, logs it
        /// and returns null, so callers must handle a null list.
        /// </summary>
        public async Task<List<Models.Product>> DownloadSingleCategoryProducts(string categoryId)
        {
            var tag = $"{this}.DownloadSingleCategoryProducts";
            try
            {
                var LangCode = "";
                if (_storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en"))
                {
                    LangCode = _storageService.CurrentCulture.Name;
                }
                else
                {
                    LangCode = _storageService.CurrentCulture.TwoLetterISOLanguageName;
                }

                var offerItems = await _offersApi.GetOffersByCategory(categoryId, _storageService.MyStore.Bkz, LangCode);

                var allOffers = new List<Models.Product>();
                foreach (var item in offerItems.Result.Angebote)
                {
                    allOffers.Add(new Models.Product(item)); ;
                }
                return allOffers;

            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return null;
        }

        /// <summary>
        /// Collects the food categories first and then the non-food ones into a single list. It
        /// keeps that list in memory, persists it, and then announces it.
        /// </summary>
        public async Task<bool> DownloadAllOfferCategories()
        {
            var tag = $"{this}.DownloadAllOfferCategories";
            try
            {
                Track.Info(tag, "Downloading all offer categories");

                string LangCode = "";
                if (_storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en"))
                {
                    LangCode = _storageService.CurrentCulture.Name;
                }
                else
                {
                    LangCode = _storageService.CurrentCulture.TwoLetterISOLanguageName;
                }

                var allCategories = new List<Models.Category>();

                var response = await _offersApi.GetCategories(QualaLia.Schemas.Offers.Categories.OfferCategoryType.Food, _storageService.MyStore.Bkz, LangCode);
                // A response counts only when it is non-null and its Stat equals "ok" ignoring
                // case. A failed group is skipped, so the list can hold one group or be empty.
                if ((response != null) && (response.Stat.ToLower().Equals("ok")))
                {
                    foreach (var cat in response.Result.Kategorien)
                    {
                        allCategories.Add(new Models.Category(cat));
                    }
                }

                response = await _offersApi.GetCategories(QualaLia.Schemas.Offers.Categories.OfferCategoryType.NonFood, _storageService.MyStore.Bkz, LangCode);
                if ((response != null) && (response.Stat.ToLower().Equals("ok")))
                {
                    foreach (var cat in response.Result.Kategorien)
                    {
                        allCategories.Add(new Models.Category(cat));
                    }
                }

                // Both the in-memory copy and the saved copy are replaced, even when the list is
                // empty.
                _storageService.AllOffersCategories = allCategories;
                _storageService.SaveAllOffersCategories(allCategories);

                // Subscribers receive the same list instance that was just stored.
                MessageBus.Instance.Publish(new AllOffersCategoriesLoadedEvent(allCategories, false));
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return true;
        }

        /// <summary>
        /// Fires through CatalogDataReady, which OnStoreCatalogReceived raises after filling
        /// CatalogInstance.Catalogs. An empty or null list leaves the current catalog unchanged.
        /// </summary>
        public void OnCatalogDataReady(object sender, EventArgs e)
        {
            var instanceId = $"{this}";
            var tag = instanceId + ".OnCatalogDataReady";
            try
            {
                var cat = CatalogInstance.Catalogs;
                if ((cat != null) && (cat.Any()))
                {
                    // Only models built from flyers carry the StoreCatalog kind, so the first
                    // flyer in the list becomes the current catalog. Special catalogs are never
                    // chosen here.
                    Models.Catalog CurrentCatalog = new Models.Catalog(cat.Where(x => x.Kind == QualaLia.Models.CatalogType.StoreCatalog).FirstOrDefault());

                    _storageService.CurrentCatalog = CurrentCatalog;
                    _storageService.SaveCurrentCatalog(CurrentCatalog);

                    // Published only after the catalog has been stored in memory and saved.
                    MessageBus.Instance.Publish(new CurrentCatalogDownloadedEvent(true));
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Raised by the store catalog singleton after a fetch. It rebuilds the shared catalog list
        /// from the received flyers and special catalogs.
        /// </summary>
        public void OnStoreCatalogReceived(object sender, EventArgs e)
        {
            var tag = $"{this}.OnStoreCatalogReceived";
            try
            {
                // Example: right after construction the flag is false, so the first call only sets
                // it to true. The second call publishes StoreCatalogReceivedEvent(false).
                if (_notifyDashboard)
                {
                    MessageBus.Instance.Publish(new StoreCatalogReceivedEvent(false));
                }
                else
                {
                    _notifyDashboard = true;
                }

                if (StoreCatalogInstance.Catalog != null)
                {
                    // A fresh list is built with flyers first and special catalogs after them.
                    // That order is what makes a flyer the first store-type entry in
                    // OnCatalogDataReady.
                    Catalogs = new List<CatalogModel>();
                    if (StoreCatalogService.Instance.Catalog.Flyers != null && StoreCatalogService.Instance.Catalog.Flyers.Count > 0)
                    {
                        foreach (var catalog in StoreCatalogService.Instance.Catalog.Flyers)
                        {
                            var newCatalog = GetCatalog(catalog);
                            if (newCatalog != null)
                            {
                                // GetCatalog returns null when building a model throws, so failed
                                // entries are left out instead of stopping the loop.
                                Catalogs.Add(newCatalog);
                            }
                        }
                    }
                    if (StoreCatalogService.Instance.Catalog.SpecialCatalogs != null && StoreCatalogService.Instance.Catalog.SpecialCatalogs.Count > 0)
                    {
                        foreach (var catalog in StoreCatalogService.Instance.Catalog.SpecialCatalogs)
                        {
                            var newCatalog = GetCatalog(catalog);
                            if (newCatalog != null)
                            {
                                Catalogs.Add(newCatalog);
                            }
                        }
                    }

                    // Hands the list to the catalog singleton, which OnCatalogDataReady reads
                    // back.
                    CatalogInstance.Catalogs = Catalogs;
                    // Reattaches the handler if the delegate has been cleared, so the invoke below
                    // always reaches OnCatalogDataReady.
                    if (CatalogInstance.CatalogDataReady == null)
                    {
                        CatalogInstance.CatalogDataReady += OnCatalogDataReady;
                    }
                    // Calls OnCatalogDataReady synchronously, together with any other attached
                    // handlers.
                    CatalogInstance.CatalogDataReady?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Builds a StoreCatalog-kind model from a flyer. It computes one image URL per page and
        /// leaves each page's product list empty. It returns null after logging if any step throws.
        /// </summary>
        public CatalogModel GetCatalog(Flyer catalog)
        {
            var tag = $"{this}.GetCatalog(Flyer)";
            try
            {
                // Week uses the flyer's Week when that parses as an integer. Otherwise it uses the
                // ISO week number of ValidFromDate. Example: "12" gives 12, and a non-numeric
                // value falls back to the ISO week.
                var cat = new CatalogModel()
                {
                    Bkz = catalog.Bkz,
                    DisplayFromDate = catalog.DisplayFromDate,
                    DisplayUntilDate = catalog.DisplayUntilDate,
                    Kind = QualaLia.Models.CatalogType.StoreCatalog,
                    Group = catalog.Group,
                    Height = catalog.Height,
                    ImageIntroURL = catalog.ImageIntroURL,
                    Name = catalog.Name,
                    NumberOfPages = catalog.Pages,
                    Pages = new List<PageModel>(),
                    Pdf = catalog.Pdf,
                    Size = catalog.Size,
                    Url = catalog.Url,
                    ValidFromDate = catalog.ValidFromDate,
                    ValidUntilDate = catalog.ValidUntilDate,
                    WebUrl = catalog.WebUrl,
                    Week = int.TryParse(catalog.Week, out var week) ? week : System.Globalization.ISOWeek.GetWeekOfYear(catalog.ValidFromDate),
                    Width = catalog.Width
                };
                //... Image switch from http to https ...
                if (catalog.ImagesBaseURL.StartsWith("http://"))
                {
                    //... Convert from http to https ...
                    catalog.ImagesBaseURL = catalog.ImagesBaseURL.Replace("http://", "https://");
                }

                // Before this loop, an http base URL has been rewritten to https on the flyer
                // object itself. Image file indexes start at 0 while PageNumber starts at 1.
                // Example: base "B", prefix "p_", postfix ".jpg" and 2 pages give "Bp_0.jpg" as
                // page 1 and "Bp_1.jpg" as page 2.
                for (var i = 0; i < catalog.Pages; i++)
                {
                    var str = new StringBuilder();
                    str.Append(catalog.ImagesBaseURL);
                    str.Append(catalog.ImagesFilePreFix);
                    str.Append(i);
                    str.Append(catalog.ImagesFilePostFix);

                    var page = new PageModel()
                    {
                        ImageUrl = str.ToString(),
                        PageNumber = i + 1,
                        Products = new List<Angebote>()
                    };
                    cat.Pages.Add(page);
                }
                return cat;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return null;
        }

        /// <summary>
        /// Builds the model in the same way as the flyer overload, except that the kind is set to
        /// SpecialCatalog.
        /// </summary>
        public CatalogModel GetCatalog(SpecialCatalog catalog)
        {
            var tag = $"{this}.GetCatalog(SpecialCatalog)";
            try
            {
                var cat = new CatalogModel()
                {
                    Bkz = catalog.Bkz,
                    DisplayFromDate = catalog.DisplayFromDate,
                    DisplayUntilDate = catalog.DisplayUntilDate,
                    Kind = QualaLia.Models.CatalogType.SpecialCatalog,
                    Group = catalog.Group,
                    Height = catalog.Height,
                    ImageIntroURL = catalog.ImageIntroURL,
                    Name = catalog.Name,
                    NumberOfPages = catalog.Pages,
                    Pages = new List<PageModel>(),
                    Pdf = catalog.Pdf,
                    Size = catalog.Size,
                    Url = catalog.Url,
                    ValidFromDate = catalog.ValidFromDate,
                    ValidUntilDate = catalog.ValidUntilDate,
                    WebUrl = catalog.WebUrl,
                    Week = int.TryParse(catalog.Week, out var week) ? week : System.Globalization.ISOWeek.GetWeekOfYear(catalog.ValidFromDate),
                    Width = catalog.Width
                };
                //... Image switch from http to https ...
                if (catalog.ImagesBaseURL.StartsWith("http://"))
                {
                    //... Convert from http to https ...
                    catalog.ImagesBaseURL = catalog.ImagesBaseURL.Replace("http://", "https://");
                }

                // Builds page URLs by the same rule as the flyer overload: a zero-based file index
                // and a one-based PageNumber.
                for (var i = 0; i < catalog.Pages; i++)
                {
                    var str = new StringBuilder();
                    str.Append(catalog.ImagesBaseURL);
                    str.Append(catalog.ImagesFilePreFix);
                    str.Append(i);
                    str.Append(catalog.ImagesFilePostFix);

                    var page = new PageModel()
                    {
                        ImageUrl = str.ToString(),
                        PageNumber = i + 1,
                        Products = new List<Angebote>()
                    };
                    cat.Pages.Add(page);
                }
                return cat;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
            return null;
        }
        #endregion
    }
}
