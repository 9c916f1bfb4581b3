/*
 * Fetches a store's catalog for the current or a chosen week from a web service and turns it into
 * one flat list of catalog models, each with per-page image URLs and, for flyers, the offers on
 * each page. CatalogService.LoadCatalogData subscribes to StoreCatalogService.StoreCatalogReceived
 * and starts a fetch. StoreCatalogService stores the decoded schema in its Catalog property and
 * raises that event. The handler then converts the flyers, calling OffersService once per page,
 * and the special catalogs, fills Catalogs and raises CatalogDataReady. Every service is a lazily
 * created singleton that reads its endpoint from CatalogConfig at request time, and failures are
 * sent to Sentry instead of being thrown to callers.
 */
namespace QualaLia {
    /// <summary>
    /// Holds the base URL shared by both request services. Each request reads BaseUrl when it is
    /// made, so a call to OverrideConfig affects every later request.
    /// </summary>
    public class CatalogConfig
    {
        private string _baseUrl;

        private static object _syncroot = new object();

        private static CatalogConfig _instance;

        /// <summary>
        /// The lock ensures only one instance is created even if several threads touch Instance
        /// first at once. Returning outside the lock is fine because _instance is never reset once
        /// set.
        /// </summary>
        public static CatalogConfig Instance {
            get {
                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new CatalogConfig();
                    }
                }

                return _instance;
            }
        }

        public string BaseUrl { get => _baseUrl; }

        private CatalogConfig()
        {
            // Default endpoint, used until OverrideConfig replaces it.
            _baseUrl = "https://webservices.store.example";
        }

        /// <summary>
        /// The value is not checked here. If building a client from a malformed URL raises
        /// UriFormatException, the request methods catch it, report it and return no data.
        /// </summary>
        public void OverrideConfig(string baseUrl)
        {
            _baseUrl = baseUrl;
        }
    }
}
namespace QualaLia {
    using QualaLia.Models;
    using QualaLia.Schemas.Catalog;
    using QualaLia.Schemas.Offers;
    using QualaLia.Schemas.Offers.Categories;
    using Sentry;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Coordinates a catalog load: it starts a fetch through StoreCatalogService, waits for its
    /// event, and builds Catalogs from the received schema before announcing CatalogDataReady.
    /// </summary>
    public class CatalogService
    {
        private static object _syncroot = new object();

        private static CatalogService _instance;

        private CultureInfo _culture;
        private Calendar _calendar;
        private CalendarWeekRule _weekRule;
        private DayOfWeek _firstDayOfWeek;
        /// <summary>
        /// Computed once in the constructor and not refreshed afterwards. Both LoadCatalogData
        /// overloads compare against it to pick the current-week endpoint.
        /// </summary>
        private int _currentWeekOfYear;

        /// <summary>
        /// Raised after Catalogs has been rebuilt. It is not raised when the received schema is
        /// null, or when an exception escapes the conversion.
        /// </summary>
        public EventHandler<EventArgs> CatalogDataReady;

        public static CatalogService Instance {
            get {
                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new CatalogService();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Replaced with a new list on every received catalog and null before the first one. It is
        /// assigned before the per-flyer awaits, so a reader during that time sees a partly filled
        /// list.
        /// </summary>
        public List<CatalogModel> Catalogs { get; set; }

        private CatalogService()
        {
            _culture = new CultureInfo("de-DE");
            _calendar = _culture.Calendar;
            _weekRule = _culture.DateTimeFormat.CalendarWeekRule;
            _firstDayOfWeek = _culture.DateTimeFormat.FirstDayOfWeek;
            // Uses the de-DE culture's calendar, week rule and first day of week, so the week
            // number follows that culture rather than the device's culture.
            _currentWeekOfYear = _calendar.GetWeekOfYear(DateTime.Now, _weekRule, _firstDayOfWeek);
        }

        /// <summary>
        /// Fetching catalog for the current week
        /// </summary>
        /// <param name="bkz"></param>
        public void LoadCatalogData(string bkz)
        {
            // Passes the current year and the cached week, so the overload's comparison matches
            // and the plain current-catalog request is used.
            LoadCatalogData(bkz, DateTime.Now.Year, _currentWeekOfYear);
        }

        /// <summary>
        /// Fetching catalog for selected week and selected year
        /// </summary>
        /// <param name="bkz"></param>
        /// <param name="year"></param>
        /// <param name="weekOfYear"></param>
        public void LoadCatalogData(string bkz, int year, int weekOfYear)
        {
            try
            {
                // Removing before adding keeps exactly one subscription, however often
                // LoadCatalogData is called before a response arrives. Removing a handler that is
                // not subscribed does nothing.
                StoreCatalogService.Instance.StoreCatalogReceived -= OnStoreCatalogReceived;
                StoreCatalogService.Instance.StoreCatalogReceived += OnStoreCatalogReceived;

                // Only the exact year and week cached at construction use the current-catalog
                // endpoint. Any other combination, including a past week of this year, goes
                // through the week-specific request.
                if (year == DateTime.Now.Year && weekOfYear == _currentWeekOfYear)
                {
                    // GetStoreCatalog is async void, so this returns before the download finishes.
                    // The result arrives only through the StoreCatalogReceived event.
                    StoreCatalogService.Instance.GetStoreCatalog(bkz);
                }
                else
                {
                    StoreCatalogService.Instance.GetStoreCatalogForWeek(bkz, year, weekOfYear);
                }
            }
            catch (Exception e)
            {
                // Only exceptions thrown before the first await inside the fetch can reach this
                // catch. Later failures are handled inside StoreCatalogService.
                SentrySdk.CaptureException(e);
            }
        }

        #region Private Methods

        /// <summary>
        /// Unsubscribes first, so a later StoreCatalogReceived from another caller does not rebuild
        /// Catalogs unless LoadCatalogData is called again. Flyers are converted one after another,
        /// and each page's offers are awaited in turn. The total wait therefore grows with the
        /// total page count of all flyers.
        /// </summary>
        private async void OnStoreCatalogReceived(object sender, EventArgs e)
        {
            try
            {
                StoreCatalogService.Instance.StoreCatalogReceived -= OnStoreCatalogReceived;

                // A null schema ends the handler without touching Catalogs and without raising
                // CatalogDataReady.
                if (StoreCatalogService.Instance.Catalog != null)
                {
                    // merging all catalogs into one list

                    Catalogs = new List<CatalogModel>();

                    // regular catalogs
                    if (StoreCatalogService.Instance.Catalog.Flyers != null && StoreCatalogService.Instance.Catalog.Flyers.Count > 0)
                    {
                        foreach (Flyer flyer in StoreCatalogService.Instance.Catalog.Flyers)
                        {
                            // A flyer whose conversion fails comes back as null and is skipped.
                            // Flyers keep their received order and come before all special
                            // catalogs.
                            if (await GetCatalog(flyer) is CatalogModel model)
                            {
                                Catalogs.Add(model);
                            }
                        }
                    }

                    // special catalogs
                    if (StoreCatalogService.Instance.Catalog.SpecialCatalogs != null && StoreCatalogService.Instance.Catalog.SpecialCatalogs.Count > 0)
                    {
                        foreach (SpecialCatalog catalog in StoreCatalogService.Instance.Catalog.SpecialCatalogs)
                        {
                            // Special catalogs are converted synchronously and no offers are
                            // fetched for them.
                            CatalogModel model = GetCatalog(catalog);

                            if (model != null)
                            {
                                Catalogs.Add(model);
                            }
                        }
                    }

                    // Raised even when both source lists were empty or every conversion failed, in
                    // which case Catalogs is an empty list.
                    CatalogDataReady?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }

        /// <summary>
        /// Copies the flyer's fields into a CatalogModel and adds one PageModel per page, with that
        /// page's offers. Week goes through int.Parse, so a null or non-numeric week throws. The
        /// same happens when ImagesBaseURL is null. Either exception is caught below and the whole
        /// flyer is dropped.
        /// </summary>
        private async Task<CatalogModel> GetCatalog(Flyer catalog)
        {
            try
            {
                CatalogModel model = new CatalogModel()
                {
                    Bkz = catalog.Bkz,
                    DisplayFromDate = catalog.DisplayFromDate,
                    DisplayUntilDate = catalog.DisplayUntilDate,
                    Kind = CatalogType.StoreCatalog,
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
                    Week = int.Parse(catalog.Week),
                    Width = catalog.Width
                };

                // forcing https
                if (catalog.ImagesBaseURL.StartsWith("http://"))
                {
                    // This writes back into the flyer held in StoreCatalogService.Catalog, so the
                    // rewritten URL stays in the shared schema. Replace changes every occurrence
                    // of the scheme text, not only the leading one.
                    catalog.ImagesBaseURL = catalog.ImagesBaseURL.Replace("http://", "https://");
                }

                int numberOfPages = catalog.Pages;

                int maxPages = numberOfPages;
                // File indices start at 0, while PageNumber and the offers request start at 1.
                // With Pages = 3, image names end in 0, 1 and 2, PageNumber is 1, 2 and 3, and
                // offers are requested for pages 1, 2 and 3. Zero or a negative count gives no
                // pages.
                for (int pageNumber = 0; pageNumber < maxPages; pageNumber++)
                {
                    StringBuilder imageUrl = new StringBuilder();
                    // The URL is the plain concatenation of base, prefix, index and postfix, with
                    // no separator added between the parts.
                    imageUrl.Append(catalog.ImagesBaseURL).Append(catalog.ImagesFilePreFix).Append(pageNumber).Append(catalog.ImagesFilePostFix);

                    PageModel page = new PageModel
                    {
                        ImageUrl = imageUrl.ToString(),
                        PageNumber = (pageNumber + 1),
                        Products = new List<Angebote>()
                    };

                    // A null schema (offline, failed request, or content of another type) just
                    // leaves this page's Products empty. The page is still added.
                    OffersSchema offersSchema = await OffersService.Instance.GetOffersForPage(catalog.Bkz, pageNumber + 1);

                    if (offersSchema != null && offersSchema.Result != null)
                    {
                        // If Result.Angebote is null, AddRange throws. The outer catch then
                        // reports it and the whole flyer is lost, not only this page.
                        page.Products.AddRange(offersSchema.Result.Angebote);
                    }

                    model.Pages.Add(page);
                }

                return model;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return null;
        }

        /// <summary>
        /// Same mapping as the flyer overload, with Kind set to SpecialCatalog. No offers are
        /// fetched, so each page's Products stays an empty list. A bad Week or a null ImagesBaseURL
        /// again drops the whole catalog by returning null.
        /// </summary>
        private CatalogModel GetCatalog(SpecialCatalog catalog)
        {
            try
            {
                CatalogModel model = new CatalogModel()
                {
                    Bkz = catalog.Bkz,
                    DisplayFromDate = catalog.DisplayFromDate,
                    DisplayUntilDate = catalog.DisplayUntilDate,
                    Kind = CatalogType.SpecialCatalog,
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
                    Week = int.Parse(catalog.Week),
                    Width = catalog.Width,
                };

                // forcing https
                if (catalog.ImagesBaseURL.StartsWith("http://"))
                {
                    catalog.ImagesBaseURL = catalog.ImagesBaseURL.Replace("http://", "https://");
                }

                // Pages is re-read on each pass. A count of zero or less produces a model with no
                // pages.
                for (int pageNumber = 0; pageNumber < catalog.Pages; pageNumber++)
                {
                    StringBuilder imageUrl = new StringBuilder();
                    imageUrl.Append(catalog.ImagesBaseURL).Append(catalog.ImagesFilePreFix).Append(pageNumber).Append(catalog.ImagesFilePostFix);

                    PageModel page = new PageModel
                    {
                        ImageUrl = imageUrl.ToString(),
                        PageNumber = (pageNumber + 1),
                        Products = new List<Angebote>()
                    };

                    model.Pages.Add(page);
                }

                return model;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return null;
        }

        #endregion
    }
}
namespace QualaLia
{
    using RenbeTro.BaseApi.Abstractions;
    using QualaLia.Interfaces;
    using QualaLia.Schemas.Offers;
    using QualaLia.Schemas.Offers.Categories;

    using Sentry;

    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Wraps the offer and category requests. It uses IsOnline, Policy and GetRestService inherited
    /// from its base class. Each public method returns the decoded schema or null, and the
    /// HTTP-like status computed by the private methods is discarded.
    /// </summary>
    public class OffersService : BaseComponent
    {
        private static object _syncroot = new object();

        private static OffersService _instance;

        public static OffersService Instance
        {
            get
            {
                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new OffersService();
                    }
                }

                return _instance;
            }
        }

        private OffersService()
        {
        }

        #region Public Methods

        public async Task<OffersSchema> GetOffersForPage(string bkz, int page)
        {
            try
            {
                try
                {
                    // If the connectivity check throws, the empty catch lets the request go ahead
                    // as though the device were online.
                    if (!IsOnline)
                    {
                        return null;
                    }
                }
                catch (Exception) { }

                // Deconstructs the (status, schema) tuple and ignores the status. Every failure
                // path therefore ends as null for the caller.
                return await GETStoreOffersPage(bkz, page) is var (status, schema) && schema != null ? schema : null;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return null;
        }

        public async Task<OffersSchema> GetOffersForCategory(string categoryId, string regionVr, string bkz)
        {
            try
            {
                try
                {
                    if (!IsOnline)
                    {
                        return null;
                    }
                }
                catch (Exception) { }

                // The private method takes bkz first, and it reorders the arguments again when
                // calling the REST interface. Keep the three positions in step when changing any
                // signature.
                return await GETStoreOffersCategory(bkz, categoryId, regionVr) is var (status, schema) && schema != null ? schema : null;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return null;
        }

        public async Task<CategorySchema> GetOfferCategories(OfferCategoryType type, string bkz)
        {
            try
            {
                try
                {
                    if (!IsOnline)
                    {
                        return null;
                    }
                }
                catch (Exception) { }

                return await GETCategories(bkz, type) is var (status, schema) && schema != null ? schema : null;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Status mapping: OK when the content is an OffersSchema, and BadRequest when it is
        /// anything else, including null. UriFormatException maps to BadRequest, and
        /// ArgumentException (including subclasses such as ArgumentNullException) maps to
        /// BadGateway. Any other exception maps to InternalServerError.
        /// </summary>
        private async Task<(HttpStatusCode, OffersSchema)> GETStoreOffersPage(string bkz, int page)
        {
            try
            {
                // The page filter is turned into the request's filter string through
                // OfferFilter.ToString.
                var filters = new OfferFilter(page);

                // A client is created for the current CatalogConfig base URL on every call, so an
                // override takes effect on the next request.
                var apiResponse = GetRestService<IOffersService>(CatalogConfig.Instance.BaseUrl);

                // ExecuteAndCaptureAsync records a failure in its returned result instead of
                // throwing. Only Result.Content is checked afterwards.
                var polly = await Policy.ExecuteAndCaptureAsync(async () =>
                    await apiResponse.GetByPage(bkz, filters.ToString()));

                if (polly.Result.Content is OffersSchema model)
                {
                    return (HttpStatusCode.OK, model);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        /// <summary>
        /// Same status mapping as the page request, for offers filtered by category and region.
        /// </summary>
        private async Task<(HttpStatusCode, OffersSchema)> GETStoreOffersCategory(string bkz, string categoryId, string regionVr)
        {
            try
            {
                var apiResponse = GetRestService<IOffersService>(CatalogConfig.Instance.BaseUrl);

                var polly = await Policy.ExecuteAndCaptureAsync(async () =>
                    await apiResponse.GetByCategory(categoryId, regionVr, bkz));

                if (polly.Result.Content is OffersSchema model)
                {
                    return (HttpStatusCode.OK, model);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        /// <summary>
        /// Same status mapping as the offer requests. It first turns the category type into the
        /// text sent to the service.
        /// </summary>
        private async Task<(HttpStatusCode, CategorySchema)> GETCategories(string bkz, OfferCategoryType type)
        {
            try
            {
                string kind = "";

                // Any type other than Food or NonFood leaves kind at its initial value, and that
                // value is sent unchanged.
                switch (type)
                {
                    case OfferCategoryType.Food:
                        kind = "food";
                        break;
                    case OfferCategoryType.NonFood:
                        kind = "nonfood";
                        break;
                }

                var apiResponse = GetRestService<IOffersService>(CatalogConfig.Instance.BaseUrl);

                var polly = await Policy.ExecuteAndCaptureAsync(async () =>
                    await apiResponse.GetOfferCategories(kind, bkz));

                if (polly.Result.Content is CategorySchema model)
                {
                    return (HttpStatusCode.OK, model);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        #endregion
    }
}
namespace QualaLia
{
    using RenbeTro.BaseApi.Abstractions;

    using QualaLia.Interfaces;
    using QualaLia.Schemas.Catalog;

    using Sentry;

    using System;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// Keeps the last successfully fetched schema in Catalog and announces each new one through
    /// StoreCatalogReceived. CatalogService reads Catalog from inside that event.
    /// </summary>
    public class StoreCatalogService : BaseComponent
    {
        private static object _syncroot = new object();

        private static StoreCatalogService _instance;

        /// <summary>
        /// A public delegate field, so any code can add, remove or even replace it. CatalogService
        /// subscribes only for the duration of one load.
        /// </summary>
        public EventHandler<EventArgs> StoreCatalogReceived;

        public static StoreCatalogService Instance
        {
            get
            {
                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new StoreCatalogService();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Overwritten only on success. When offline or after a failed fetch, it keeps its previous
        /// value and no event is raised.
        /// </summary>
        public StoreCatalogSchema Catalog { get; set; }

        private StoreCatalogService()
        {
        }

        #region Public Methods

        /// <summary>
        /// async void, so callers cannot await it or see its errors. If it returns early or gets no
        /// schema, CatalogService's handler stays subscribed until the next LoadCatalogData removes
        /// and re-adds it.
        /// </summary>
        public async void GetStoreCatalog(string bkz)
        {
            try
            {
                try
                {
                    if (!IsOnline)
                    {
                        return;
                    }
                }
                catch (Exception) { }

                if (await GET(bkz) is var (status, schema) && schema != null)
                {
                    // Catalog is set before the event is raised, so handlers read the new schema.
                    this.Catalog = schema;
                    StoreCatalogReceived?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
        }

        /// <summary>
        /// Same flow as GetStoreCatalog, but it requests a specific week.
        /// </summary>
        public async void GetStoreCatalogForWeek(string bkz, int year, int weekOfYear)
        {
            try
            {
                try
                {
                    if (!IsOnline)
                    {
                        return;
                    }
                }
                catch (Exception) { }

                if (await GETforWeek(bkz, year, weekOfYear) is var (status, schema) && schema != null)
                {
                    this.Catalog = schema;
                    StoreCatalogReceived?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Status mapping matches OffersService: OK with a schema, BadRequest for other content or
        /// UriFormatException, BadGateway for ArgumentException, InternalServerError otherwise.
        /// </summary>
        private async Task<(HttpStatusCode, StoreCatalogSchema)> GET(string bkz)
        {
            try
            {
                var apiResponse = GetRestService<IStoreCatalogService>(CatalogConfig.Instance.BaseUrl);

                var polly = await Policy.ExecuteAndCaptureAsync(async () =>
                    await apiResponse.Get(bkz));

                if (polly.Result.Content is StoreCatalogSchema model)
                {
                    return (HttpStatusCode.OK, model);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        private async Task<(HttpStatusCode, StoreCatalogSchema)> GETforWeek(string bkz, int year, int weekOfYear)
        {
            try
            {
                var apiResponse = GetRestService<IStoreCatalogService>(CatalogConfig.Instance.BaseUrl);

                // The week key is the number, a hyphen and then the year, without zero padding.
                // For example, week 7 gives "7-" followed by the four-digit year.
                string week = $"{weekOfYear}-{year}";
                var polly = await Policy.ExecuteAndCaptureAsync(async () =>
                    await apiResponse.GetForWeek(bkz, week));

                if (polly.Result.Content is StoreCatalogSchema model)
                {
                    return (HttpStatusCode.OK, model);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        #endregion
    }
}
namespace QualaLia.Schemas.Catalog
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Maps the service's JSON keys to English property names. CatalogService reads Flyers and
    /// SpecialCatalogs. A key missing from the JSON leaves its list null, which the handler checks
    /// before iterating.
    /// </summary>
    public class StoreCatalogSchema
    {
        [JsonPropertyName("Aktion")]
        public IList<Action> Actions { get; set; }

        [JsonPropertyName("Handzettel")]
        public IList<Flyer> Flyers { get; set; }

        [JsonPropertyName("Sonderbeilagen")]
        public IList<SpecialCatalog> SpecialCatalogs { get; set; }

        [JsonPropertyName("Infos")]
        public IList<Info> Infos { get; set; }
    }
}
namespace QualaLia.Schemas.Catalog
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;


    /// <summary>
    /// Inside this namespace the name Action refers to this class, not System.Action, because a
    /// type in the enclosing namespace takes precedence over imported ones.
    /// StoreCatalogSchema.Actions therefore binds here.
    /// </summary>
    public class Action
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("group")]
        public string Group { get; set; }

        [JsonPropertyName("bkz")]
        public string Bkz { get; set; }

        /// <summary>
        /// Kept as strings exactly as received. No code here parses or checks the landscape and
        /// portrait values.
        /// </summary>
        [JsonPropertyName("landscape")]
        public string Landscape { get; set; }

        [JsonPropertyName("portrait")]
        public string Portrait { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }
    }
}
