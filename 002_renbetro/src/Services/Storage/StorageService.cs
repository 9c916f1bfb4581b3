/*
 * Keeps in memory the app's current store, catalog, offers, categories, ads, geofences and
 * culture, and hands persistence to two drives: SecureDrive for employee data, location and its
 * own reset, and LocalDrive for store, catalog, offers, shopping lists, geofences and plain string
 * settings. Assigning a non-null MyStore triggers several steps: it reloads cached catalog and
 * categories, asks the feed, store search and ads services to fetch, publishes MyStoreChangedEvent
 * and logs a tracking event. Most drive wrappers catch exceptions, report them under a
 * "type.method" tag and return normally, so callers never see a failure. The consent accessors
 * have no such guard and store booleans as the strings "true" and "false".
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.AdvertisementApi;
using renbetro.Services.AdvertisementApi.Models;
using renbetro.Services.Employee.Models;
using renbetro.Services.FeedApi;
using renbetro.Services.Models;
using renbetro.Services.Project25;
using renbetro.Services.ShoppingList;
using renbetro.Services.ShoppingList.Models;
using renbetro.Services.Storage.Models;
using renbetro.Services.StoreInfo;
using renbetro.Services.StoreInfo.Models;
using renbetro.Services.WeeklyOffers.Models;
using VelreVel.AppBackend.Model;
using System.Collections.ObjectModel;
using System.Globalization;
using Category = renbetro.Services.WeeklyOffers.Models.Category;
using GeofenceRegion = VelreVel.AppBackend.Model.GeofenceRegion;

namespace renbetro.Services.Storage;

/// <summary>
/// All state is per instance except ProductionMode, which is static and therefore shared by every
/// StorageService.
/// </summary>
public class StorageService : IStorageService
{

    #region - Variables -

    private SecureDrive _secureDrive;
    /// <summary>
    /// Created lazily on first read, so code that never touches SecureDrive never constructs one.
    /// </summary>
    public SecureDrive SecureDrive {
        get {
            if (_secureDrive == null)
            {
                _secureDrive = new SecureDrive();
            }

            return _secureDrive;
        }
        // The assigned value always ends up in the field; assigning null means the next read
        // builds a fresh SecureDrive.
        set
        {
            if(_secureDrive == null)
            {
                _secureDrive = new SecureDrive();
            }
            _secureDrive = value;
        }
    }

    private LocalDrive _localDrive;
    /// <summary>
    /// Same lazy pattern as SecureDrive: the first read creates a LocalDrive, and assigning null
    /// makes the next read create a new one.
    /// </summary>
    public LocalDrive LocalDrive {
        get {
            if (_localDrive == null)
            {
                _localDrive = new LocalDrive();
            }

            return _localDrive;
        }
        set
        {
            if(_localDrive == null)
            {
                _localDrive = new LocalDrive();
            }
            _localDrive = value;
        }
    }

    /// <summary>
    /// Static, so a value set through any instance is seen by all of them.
    /// </summary>
    private static ProductionMode _productionMode;
    public static ProductionMode ProductionMode {
        get
        {
            return _productionMode;
        }

        set
        {
            if(_productionMode != value)
            {
                _productionMode = value;
            }
        }
    }

    /// <summary>
    /// Plain in-memory flags; nothing in this class reads or persists them.
    /// </summary>
    public bool IsOnline {get; set;}

    public bool IsFaceIdEnabled {get; set;}

    private Store _myStore;
    public  Store MyStore {
        get
        {
            return _myStore;
        }
        // Only a non-null store triggers the reload chain; assigning null just clears the field
        // and publishes nothing.
        set
        {
            _myStore = value;

            // These calls are not wrapped in try/catch, so an exception from a feed, store search
            // or ads call, or from a GetService lookup that returns null, reaches whoever assigned
            // MyStore and skips the event and tracking steps. GetCurrentCatalog and
            // GetAllOffersCategories catch their own errors.
            if (_myStore != null)
            {
                // Catalog
                GetCurrentCatalog();
                GetAllOffersCategories();

                // News
                Ioc.Default.GetService<IFeedApiService>().GetFeed();

                // Store Info
                Ioc.Default.GetService<IStoreSearchService>().GetStoreInformations();

                // Advertisement
                Ioc.Default.GetService<IAdsApiService>().GetAds();

                // The event carries the new store and a true flag; it fires after all the fetch
                // calls have been started.
                MessageBus.Instance.Publish(new MyStoreChangedEvent(_myStore, true));

                // Reads back through the MyStore getter; for example, Bkz "1234" and LocationLabel
                // "Berlin" give "Store changed: 1234 - Berlin".
                Track.Event("Gateway.MyStore", "Store changed: " + MyStore.Bkz + " - " + MyStore.LocationLabel);
            }
        }
    }

    /// <summary>
    /// Nothing in this class sets it.
    /// </summary>
    public StoreInformation MyStoreInfo {get;set;}

    /// <summary>
    /// This and the following fields up to the geofence list are simple holders; assigning them
    /// triggers nothing, unlike MyStore.
    /// </summary>
    private Catalog _currentCatalog;
    public Catalog CurrentCatalog{
        get
        {
            return _currentCatalog;
        }
        set
        {
            _currentCatalog = value;
        }
    }

    private Advertisements _currentOfferAdvertisements;
    public Advertisements CurrentOfferAdvertisements{
        get
        {
            return _currentOfferAdvertisements;
        }
        set
        {
            _currentOfferAdvertisements = value;
        }
    }

    private Advertisements _currentPaybackAdvertisements;
    public Advertisements CurrentPaybackAdvertisements{
        get
        {
            return _currentPaybackAdvertisements;
        }
        set
        {
            _currentPaybackAdvertisements = value;
        }
    }

    private List<Product> _allOffersProducts;
    public List<Product> AllOffersProducts{
        get
        {
            return _allOffersProducts;
        }
        set
        {
            _allOffersProducts = value;
        }
    }

    private List<Category> _allOffersCategories;
    public List<Category> AllOffersCategories{
        get
        {
            return _allOffersCategories;
        }
        set
        {
            _allOffersCategories = value;
        }
    }

    private VersionInfo _versionInfoDetails;
    public VersionInfo VersionInfoDetails {
        get
        {
            return _versionInfoDetails;
        }
        set
        {
            _versionInfoDetails = value;
        }
    }

    private CultureInfo _currentCulture;
    /// <summary>
    /// Setting null brings back the German fallback in the getter.
    /// </summary>
    public CultureInfo CurrentCulture {
        get
        {
            return _currentCulture ?? CultureInfo.GetCultureInfo("de"); // German until LanguageService.Init has run, as AdsApiService assumes
        }
        set
        {
            _currentCulture = value;
        }
    }

    /// <summary>
    /// Stored only; this class never reads it to decide anything.
    /// </summary>
    private bool _offersRequireRefresh;
    public bool OffersRequireRefresh {
        get
        {
            return _offersRequireRefresh;
        }
        set
        {
            _offersRequireRefresh = value;
        }
    }

    private List<GeofenceRegion> _currentGeofenceRegions;
    public List<GeofenceRegion> CurrentGeofenceRegions{
        get
        {
            return _currentGeofenceRegions;
        }
        set
        {
            _currentGeofenceRegions = value;
        }
    }

    #endregion

    #region - Constructors -

    /// <summary>
    /// Does no work; both drives are created lazily on first access.
    /// </summary>
    public StorageService()
    {
    }

    #endregion

    #region - Methods -
    
    #region - SecureDrive -

    /// <summary>
    /// If SecureDrive.Start throws, LocalDrive.Start is skipped and the error is only logged.
    /// LocalDrive receives this service and the shopping list service resolved from Ioc.
    /// </summary>
    public void Start()
    {
        var tag = $"{this}.{nameof(Start)}";
        try {

            SecureDrive.Start();
            LocalDrive.Start(this, Ioc.Default.GetService<IShoppingListService>());

        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    /// <summary>
    /// Resets only SecureDrive; LocalDrive data is left alone. If Delete throws, Start does not
    /// run.
    /// </summary>
    public void Restart()
    {
        var tag = $"{this}.{nameof(Restart)}";
        try {

            SecureDrive.Delete();
            SecureDrive.Start();


        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
     }

    #endregion

    #region - MyStore -

    /// <summary>
    /// Persists only; it does not assign MyStore, so none of the MyStore setter's fetches or events
    /// happen.
    /// </summary>
    public void SaveMyStore(Store currentStore){
        var tag = $"{this}.{nameof(SaveMyStore)}";
        try {
        
            LocalDrive.SaveMyStore(currentStore);
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        }
    }

    #endregion

    #region - Catalog -

    /// <summary>
    /// Like every wrapper below, it builds a tag from this object's ToString and the method name,
    /// passes any exception with that tag to Track.Exception, and returns normally.
    /// </summary>
    public void SaveCurrentCatalog(Catalog currentCatalog)
    {
        var tag = $"{this}.{nameof(SaveCurrentCatalog)}";
        try {
            LocalDrive.SaveCurrentCatalog(currentCatalog);
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    /// <summary>
    /// Returns nothing; whatever LoadCurrentCatalog loads reaches the rest of the app only through
    /// LocalDrive itself.
    /// </summary>
    public void GetCurrentCatalog()
    {
        var tag = $"{this}.{nameof(GetCurrentCatalog)}";
        try {
            LocalDrive.LoadCurrentCatalog();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void DeleteCurrentCatalog()
    {
        var tag = $"{this}.{nameof(DeleteCurrentCatalog)}";
        try {
            LocalDrive.DeleteCurrentCatalog();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }
    #endregion

    #region - Categories -
    /// <summary>
    /// Categories follow the same save, load and delete pattern as the catalog, each a single
    /// LocalDrive call.
    /// </summary>
    public void SaveAllOffersCategories(List<Category> allCategories){
        var tag = $"{this}.{nameof(SaveAllOffersCategories)}";
        try {
            LocalDrive.SaveAllOffersCategories(allCategories);
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void GetAllOffersCategories()
     {
        var tag = $"{this}.{nameof(GetAllOffersCategories)}";
        try {
            LocalDrive.LoadAllOffersCategories();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
     }

    public void DeleteAllOffersCategories()
    {
        var tag = $"{this}.{nameof(DeleteAllOffersCategories)}";
        try {
            LocalDrive.DeleteAllOffersCategories();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    #endregion

    #region - Offers -

    /// <summary>
    /// Offer products use the same three-call pattern.
    /// </summary>
    public void SaveAllOffers(List<Product> allOffers){
        var tag = $"{this}.{nameof(SaveAllOffers)}";
        try {
            LocalDrive.SaveAllOffers(allOffers);
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void GetAllOffers()
     {
        var tag = $"{this}.{nameof(GetAllOffers)}";
        try {
            LocalDrive.LoadAllOffers();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
     }

    public void DeleteAllOffers()
    {
        var tag = $"{this}.{nameof(DeleteAllOffers)}";
        try {
            LocalDrive.DeleteAllOffers();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    #endregion

    #region - ShoppingList -

    /// <summary>
    /// Shopping lists use the same pattern, saving the whole ObservableCollection at once.
    /// </summary>
    public void GetShoppingListCollection()
    {
        var tag = $"{this}.{nameof(GetShoppingListCollection)}";
        try {
            LocalDrive.LoadShoppingListCollection();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void SaveShoppingListCollection(ObservableCollection<ShoppingListModel> shoppingListCollection)
    {
        var tag = $"{this}.{nameof(SaveShoppingListCollection)}";
        try {
            LocalDrive.SaveShoppingListCollection(shoppingListCollection);
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void DeleteShoppingListCollection()
    {
        var tag = $"{this}.{nameof(DeleteShoppingListCollection)}";
        try {
            LocalDrive.DeleteShoppingListCollection();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    #endregion

    #region - FaceId -

    public void SaveFaceId(bool isFaceIdEnabled){
        var tag = $"{this}.{nameof(SaveFaceId)}";
    }

    #endregion
    #region - Employee -

    /// <summary>
    /// Blocks the caller until SecureDrive finishes. A failure inside the task surfaces from Result
    /// as an AggregateException, is logged, and the method returns null, so null means either no
    /// data or an error.
    /// </summary>
    public EmployeeData? GetEmployeeData()
    {
        var tag = $"{this}.{nameof(GetEmployeeData)}";
        try {
            return Task.Run(()=> SecureDrive.GetEmployeeData()).Result;

        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 

        return null;
     }

    /// <summary>
    /// The task is started but not awaited: the method returns before the save completes, and an
    /// exception inside the task never reaches this catch.
    /// </summary>
    public void SaveEmployeeData(EmployeeData data)
     {
        var tag = $"{this}.{nameof(SaveEmployeeData)}";
        try {
            Task.Run(()=> SecureDrive.SaveEmployeeData(data));
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
     }

    /// <summary>
    /// Runs synchronously on the caller's thread, unlike the save and read above.
    /// </summary>
    public void DeleteEmployeeData()
    {
        var tag = $"{this}.{nameof(DeleteEmployeeData)}";
        try {
            SecureDrive.DeleteEmployeeData();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    #endregion

    #region - Geofence -

    /// <summary>
    /// Geofences use the same wrapper pattern, with differently named LocalDrive methods.
    /// </summary>
    public void GetGeofenceListCollection()
    {
        var tag = $"{this}.{nameof(GetGeofenceListCollection)}";
        try {
            LocalDrive.LoadGeofences();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void SaveGeofenceListCollection(List<GeofenceRegion> geofenceRegions)
    {
        var tag = $"{this}.{nameof(SaveGeofenceListCollection)}";
        try {
            LocalDrive.SaveCurrentGeofences(geofenceRegions);
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    public void DeleteGeofenceListCollection()
    {
        var tag = $"{this}.{nameof(DeleteGeofenceListCollection)}";
        try {
            LocalDrive.DeleteCurrentGeofences();
        
        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    #endregion

    #region - Location -

    /// <summary>
    /// Fire-and-forget like SaveEmployeeData: the method returns before the write finishes, and
    /// errors inside the task are not logged here.
    /// </summary>
    public void SaveCurrentLocation(Microsoft.Maui.Devices.Sensors.Location geolocation)
     {
        var tag = $"{this}.{nameof(SaveCurrentLocation)}";
        try {
            Task.Run(()=> SecureDrive.SaveCurrentLocation(geolocation));

        } catch (Exception ex) {
            Track.Exception(tag, ex);
        } 
    }

    #endregion

    #region Tracking

    /// <summary>
    /// Not wrapped in try/catch, so a LocalDrive error propagates. The stored text is compared
    /// case-insensitively: "True" gives true, while "yes" or an empty string gives false.
    /// </summary>
    public bool GetTrackingState()
    {
        var data = LocalDrive.LoadGeneralItem("app_tracking_checked");

        if (string.IsNullOrEmpty(data))
        {
            return false;
        }

        if (data.ToLower().Equals("true"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Always writes an explicit "true" or "false", which GetTrackingState can read back.
    /// </summary>
    public void SetTrackingSate(bool state)
    {
        var data = "";

        if (state)
        {
            data = "true";
        }
        else
        {
            data = "false";
        }

        LocalDrive.SaveGeneralItem("app_tracking_checked", data);
    }

    /// <summary>
    /// Removes the key instead of writing "false", so the stored setting no longer exists at all.
    /// </summary>
    public void ResetTrackingState()
    {
        LocalDrive.DeleteGeneralItem("app_tracking_checked");
    }

    #endregion

    #region

    /// <summary>
    /// Same parsing as GetTrackingState, under the key "onesignal_consent".
    /// </summary>
    public bool GetOneSignalConsent()
    {
        var data = LocalDrive.LoadGeneralItem("onesignal_consent");

        if (string.IsNullOrEmpty(data))
        {
            return false;
        }

        if (data.ToLower().Equals("true"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes "true" or "false" under "onesignal_consent"; ResetOneSignalConsent deletes that key.
    /// </summary>
    public void SetOneSignalConsent(bool state)
    {
        var data = "";

        if (state)
        {
            data = "true";
        }
        else
        {
            data = "false";
        }

        LocalDrive.SaveGeneralItem("onesignal_consent", data);
    }

    public void ResetOneSignalConsent()
    {
        LocalDrive.DeleteGeneralItem("onesignal_consent");
    }

    #endregion

    #region

    /// <summary>
    /// Same parsing again, under "radar_consent"; SetRadarConsent and ResetRadarConsent write and
    /// delete that key.
    /// </summary>
    public bool GetRadarConsent()
    {
        var data = LocalDrive.LoadGeneralItem("radar_consent");

        if (string.IsNullOrEmpty(data))
        {
            return false;
        }

        if (data.ToLower().Equals("true"))
        {
            return true;
        }

        return false;
    }

    public void SetRadarConsent(bool state)
    {
        var data = "";

        if (state)
        {
            data = "true";
        }
        else
        {
            data = "false";
        }

        LocalDrive.SaveGeneralItem("radar_consent", data);
    }

    public void ResetRadarConsent()
    {
        LocalDrive.DeleteGeneralItem("radar_consent");
    }

    #endregion

    #endregion
}
