/*
 * Declares the app's shared state: the chosen store and its information, the current catalog,
 * advertisements, offers and categories, version details, culture, geofences and a refresh flag.
 * Other services read and write these properties directly; LanguageService, for one, sets
 * CurrentCulture whenever it loads a language and raises OffersRequireRefresh on a switch. Beside
 * the properties, Save and Delete methods cover the store, catalog, offers, geofences, shopping
 * list and employee data, and Get/Set pairs cover three consent flags.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using renbetro.Services.AdvertisementApi.Models;
using renbetro.Services.ShoppingList.Models;
using renbetro.Services.Storage.Models;
using renbetro.Services.StoreInfo.Models;
using renbetro.Services.WeeklyOffers.Models;
using VelreVel.AppBackend.Model;
using Category = renbetro.Services.WeeklyOffers.Models.Category;
using GeofenceRegion = VelreVel.AppBackend.Model.GeofenceRegion;

namespace renbetro.Services.Storage;

public interface IStorageService
{
    LocalDrive LocalDrive { get; set; }

    Store MyStore { get; set; }

    StoreInformation MyStoreInfo { get; set; }

    Catalog CurrentCatalog { get; set; }

    Advertisements CurrentOfferAdvertisements { get; set; }

    Advertisements CurrentPaybackAdvertisements { get; set; }

    List<Product> AllOffersProducts { get; set; }

    List<Category> AllOffersCategories { get; set; }

    VersionInfo VersionInfoDetails { get; set; }

    CultureInfo CurrentCulture { get; set; }

    /// <summary>
    /// A language switch in LanguageService sets this to true.
    /// </summary>
    bool OffersRequireRefresh { get; set; }

    List<GeofenceRegion> CurrentGeofenceRegions { get; set; }

    void Start();

    void SaveMyStore(Store currentStore);

    void SaveCurrentCatalog(Catalog currentCatalog);

    void DeleteCurrentCatalog();

    void SaveAllOffersCategories(List<Category> allCategories);

    void SaveAllOffers(List<Product> allOffers);

    void DeleteAllOffers();

    void GetShoppingListCollection();

    void SaveShoppingListCollection(ObservableCollection<ShoppingListModel> shoppingListCollection);

    void SaveGeofenceListCollection(List<GeofenceRegion> geofenceRegions);

    /// <summary>
    /// The employee data has Get, Save and Delete methods but no property.
    /// </summary>
    renbetro.Services.Employee.Models.EmployeeData GetEmployeeData();

    void SaveEmployeeData(renbetro.Services.Employee.Models.EmployeeData data);

    void DeleteEmployeeData();

    bool GetTrackingState();

    void SetTrackingSate(bool state);

    bool GetOneSignalConsent();

    void SetOneSignalConsent(bool state);

    bool GetRadarConsent();

    void SetRadarConsent(bool state);
}
