/*
 * Persists app state as JSON strings in MAUI Preferences and mirrors it onto the storage and
 * shopping-list services. Each data set has a private Get that reads one fixed key and
 * deserializes it, and a public Load that copies the result onto a service property and, for most
 * sets, publishes a loaded event on the MessageBus. Each set also has a Save that writes the key
 * and a Delete that removes it. Start must run first, because it is the only place the two service
 * fields are assigned, and it loads only the saved store. Every method except the constructor
 * catches exceptions, logs them through Track under a tag, and reports failure as false or null
 * instead of throwing.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.ShoppingList;
using renbetro.Services.ShoppingList.Models;
using renbetro.Services.StoreInfo.Models;
using renbetro.Services.WeeklyOffers.Models;
using VelreVel.AppBackend.Model;
using Category = renbetro.Services.WeeklyOffers.Models.Category;
using GeofenceRegion = VelreVel.AppBackend.Model.GeofenceRegion;

namespace renbetro.Services.Storage.Models;

public class LocalDrive
{
    /// <summary>
    /// Target for most loaded and saved values; null until Start runs, so a member that uses it
    /// before then throws inside its try block, logs, and returns false or does nothing.
    /// </summary>
    private IStorageService _storageService;
    /// <summary>
    /// Receives the loaded shopping-list collection and supplies the handler that saves it on
    /// change; also null until Start.
    /// </summary>
    private IShoppingListService _shoppingListService;

    public LocalDrive()
    {
        
    }

    /// <summary>
    /// Both fields are set before LoadData because LoadMyStore writes to _storageService; calling
    /// Start again replaces the services and reloads the store.
    /// </summary>
    public void Start(IStorageService storageService, IShoppingListService shoppingListService)
    {
        // The tag joins this instance's ToString with the method name, so log lines carry the type
        // name plus ".Start" unless ToString is overridden.
        string tag = this + ".Start";
        try
        {
            _storageService = storageService;
            _shoppingListService = shoppingListService;
            LoadData();
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    private void LoadData()
    {
        string tag = this + ".LoadData";
        try
        {
            // Only the store is restored at startup; offers, categories, catalog, geofences and
            // shopping lists stay unloaded until their public Load method is called.
            Track.Info(tag, "Loading Data from local storage");
            // Load MyStore
            LoadMyStore();
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    // AllOffers
    private List<Product> GetAllOffers()
    {
        string tag = this + ".GetAllOffers";
        try
        {
            // Preferences.Get returns the null default when the key is absent, so a missing entry
            // and an empty string both fall through to the null result.
            string offersJson = Preferences.Get("allOffers", null);
            if (!string.IsNullOrEmpty(offersJson))
            {
                // Malformed JSON makes Deserialize throw; the catch logs it and the method returns
                // null, the same result as having no data.
                List<Product> offers = JsonSerializer.Deserialize<List<Product>>(offersJson);
                return offers;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public bool LoadAllOffers()
    {
        string tag = this + ".LoadAllOffers";
        try
        {
            // GetAllOffers handles its own errors, so a missing or corrupt entry arrives here as
            // null: the service property becomes null, the event carries null, and the method
            // still returns true. Subscribers must therefore cope with a null list.
            List<Product> allOffers = GetAllOffers();
            _storageService.AllOffersProducts = allOffers;
            MessageBus.Instance.Publish(new AllOffersLoadedEvent(allOffers));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public bool SaveAllOffers(List<Product> allOffers)
    {
        string tag = this + ".SaveAllOffers";
        try
        {
            // The service list is set before serializing, so if serialization throws the service
            // already holds the new list while Preferences keeps the old JSON, and false is
            // returned. Saving null writes the JSON text "null", which GetAllOffers later reads
            // back as null.
            _storageService.AllOffersProducts = allOffers;
            Preferences.Set("allOffers", JsonSerializer.Serialize(allOffers));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public void DeleteAllOffers()
    {
        string tag = this + ".DeleteAllOffers";
        try
        {
            // Clears both the service copy and the stored key, so a later LoadAllOffers sets and
            // publishes null.
            _storageService.AllOffersProducts = null;
            Preferences.Remove("allOffers");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    // AllOffersCategories
    private List<Category> GetAllOffersCategories()
    {
        string tag = this + ".GetAllOffersCategories";
        try
        {
            string offersCategoriesJson = Preferences.Get("allCategories", null);
            if (!string.IsNullOrEmpty(offersCategoriesJson))
            {
                List<Category> allOffersCategories = JsonSerializer.Deserialize<List<Category>>(offersCategoriesJson);
                return allOffersCategories;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public bool LoadAllOffersCategories()
    {
        string tag = this + ".LoadAllOffersCategories";
        try
        {
            // Unlike offers, categories are loaded without publishing any event; a missing or
            // unreadable key leaves the property null and still returns true.
            _storageService.AllOffersCategories = GetAllOffersCategories();
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public bool SaveAllOffersCategories(List<Category> allCategories)
    {
        string tag = this + ".SaveCurrentCatalog";
        try
        {
            // Only the stored JSON changes; _storageService.AllOffersCategories keeps its old
            // value until LoadAllOffersCategories runs again.
            Preferences.Set("allCategories", JsonSerializer.Serialize(allCategories));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public void DeleteAllOffersCategories()
    {
        string tag = this + ".DeleteAllCategories";
        try
        {
            _storageService.AllOffersCategories = null;
            Preferences.Remove("allCategories");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    // CurrentCatalog
    
    public bool LoadCurrentCatalog()
    {
        string tag = this + ".LoadCurrentCatalog";
        try
        {
            // As with offers, a missing or unreadable catalog is assigned and published as null,
            // and the method still returns true.
            Catalog currentCatalog = GetCurrentCatalog();
            _storageService.CurrentCatalog = currentCatalog;
            MessageBus.Instance.Publish(new CurrentCatalogLoadedEvent(currentCatalog, false));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    private Catalog GetCurrentCatalog()
    {
        string tag = this + ".GetCurrentCatalog";
        try
        {
            string catalogJson = Preferences.Get("currentCatalog", null);
            if (!string.IsNullOrEmpty(catalogJson))
            {
                Catalog currentCatalog = JsonSerializer.Deserialize<Catalog>(catalogJson);
                return currentCatalog;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public bool SaveCurrentCatalog(Catalog currentCatalog)
    {
        string tag = this + ".SaveCurrentCatalog";
        try
        {
            // Writes only to Preferences; _storageService.CurrentCatalog changes only through
            // LoadCurrentCatalog or DeleteCurrentCatalog.
            Preferences.Set("currentCatalog", JsonSerializer.Serialize(currentCatalog));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public void DeleteCurrentCatalog()
    {
        string tag = this + ".DeleteCurrentCatalog";
        try
        {
            _storageService.CurrentCatalog = null;
            Preferences.Remove("currentCatalog");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    // CurrentGeofences
    public bool LoadGeofences()
    {
        string tag = this + ".LoadGeofences";
        try
        {
            List<GeofenceRegion> currentGeofenceList = GetCurrentGeofences();
            _storageService.CurrentGeofenceRegions = currentGeofenceList;
            MessageBus.Instance.Publish(new CurrentGeofenceListLoadedEvent(currentGeofenceList));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    /// <summary>
    /// Public, unlike the other Get methods, so callers can read the stored list without changing
    /// CurrentGeofenceRegions or publishing an event.
    /// </summary>
    public List<GeofenceRegion> GetCurrentGeofences()
    {
        string tag = this + ".GetCurrentGeofences";
        try
        {
            string geofencesJson = Preferences.Get("currentGeofences", null);
            if (!string.IsNullOrEmpty(geofencesJson))
            {
                List<GeofenceRegion> currentGeofencesList = JsonSerializer.Deserialize<List<GeofenceRegion>>(geofencesJson);
                return currentGeofencesList;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public bool SaveCurrentGeofences(List<GeofenceRegion> currentGeofenceList)
    {
        string tag = this + ".SaveCurrentGeofences";
        try
        {
            // The service list is set first and then persisted; a serialization failure leaves the
            // two out of step and returns false.
            _storageService.CurrentGeofenceRegions = currentGeofenceList;
            string storeJson = JsonSerializer.Serialize(currentGeofenceList);
            Preferences.Set("currentGeofences", storeJson);
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public void DeleteCurrentGeofences()
    {
        string tag = this + ".DeleteCurrentGeofences";
        try
        {
            _storageService.CurrentGeofenceRegions = null;
            Preferences.Remove("currentGeofences");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    // Store
    private bool LoadMyStore()
    {
        string tag = this + ".LoadMyStore";
        try
        {
            // Runs during Start; with no saved store, MyStore is set to null and
            // MyStoreLoadedEvent is published with null.
            Store myStore = GetMyStore();
            _storageService.MyStore = myStore;
            MessageBus.Instance.Publish(new MyStoreLoadedEvent(myStore));
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }
    private Store GetMyStore()
    {
        string tag = this + ".GetMyStore";
        try
        {
            string storeJson = Preferences.Get("currentStore", null);
            if (!string.IsNullOrEmpty(storeJson))
            {
                Store myStore = JsonSerializer.Deserialize<Store>(storeJson);
                return myStore;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public bool SaveMyStore(Store currentStore)
    {
        string tag = this + ".SaveMyStore";
        try
        {
            // SaveMyStore(null) stores the text "null", which GetMyStore later reads back as no
            // store.
            _storageService.MyStore = currentStore;
            string storeJson = JsonSerializer.Serialize(currentStore);
            Preferences.Set("currentStore", storeJson);
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public void DeleteMyStore()
    {
        string tag = this + ".DeleteMyStore";
        try
        {
            // Only the Preferences key is removed; _storageService.MyStore keeps whatever it held
            // until another save or load.
            Preferences.Remove("currentStore");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    public bool LoadShoppingListCollection()
    {
        string tag = this + ".LoadShoppingListCollection";
        try
        {
            ObservableCollection<ShoppingListModel> shoppingListCollection = GetShoppingListCollection();
            // When nothing is stored, the service's existing collection is left untouched and true
            // is still returned.
            if (shoppingListCollection is not null)
            {
                // Hooking the service's save handler to CollectionChanged means adding, removing,
                // moving or replacing a list triggers a save; edits to properties inside an
                // existing ShoppingListModel do not raise this event.
                shoppingListCollection.CollectionChanged += _shoppingListService.SaveShoppingListCollection;
                _shoppingListService.ShoppingListCollection = shoppingListCollection;
            }
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }
    private ObservableCollection<ShoppingListModel> GetShoppingListCollection()
    {
        string tag = this + ".GetShoppingListCollection";
        try
        {
            string shoppingListCollection = Preferences.Get("shoppingListCollection", null);
            if (!string.IsNullOrEmpty(shoppingListCollection))
            {
                ObservableCollection<ShoppingListModel> myStore = JsonSerializer.Deserialize<ObservableCollection<ShoppingListModel>>(shoppingListCollection);
                return myStore;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public bool SaveShoppingListCollection(ObservableCollection<ShoppingListModel> shoppingListCollection)
    {
        string tag = this + ".SaveShoppingListCollection";
        try
        {
            // The whole collection is serialized each time and replaces the previous JSON under
            // the key.
            string storeJson = JsonSerializer.Serialize(shoppingListCollection);
            Preferences.Set("shoppingListCollection", storeJson);
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public void DeleteShoppingListCollection()
    {
        string tag = this + ".DeleteShoppingListCollection";
        try
        {
            // With the service collection null and the key removed, a later
            // LoadShoppingListCollection finds nothing and leaves the collection null.
            _shoppingListService.ShoppingListCollection = null;
            Preferences.Remove("shoppingListCollection");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    // General Items
    public string LoadGeneralItem(string itemId)
    {
        string tag = this + ".LoadGeneralItem";
        try
        {
            // Returns the raw stored string with no deserialization; null when the key is absent
            // or on error.
            var item =  Preferences.Get(itemId, null);
            return item;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }
    public bool SaveGeneralItem(string itemId, string value)
    {
        string tag = this + ".SaveGeneralItem";
        try
        {
            // Any key is accepted, and these keys share Preferences with the fixed ones above:
            // SaveGeneralItem("currentStore", "x") replaces the saved store JSON, after which
            // GetMyStore fails to parse it and returns null.
            Preferences.Set(itemId, value);
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }
    
    public void DeleteGeneralItem(string itemId)
    {
        string tag = this + ".DeleteGeneralItem";
        try
        {
            Preferences.Remove(itemId);
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    public bool Delete()
    {
        string tag = this + ".Delete";
        try
        {
            // Removes these six keys from Preferences only; "allOffers" and any general item other
            // than "faceId" remain, and no service property is reset, so in-memory values stay
            // until they are reloaded.
            Preferences.Remove("currentGeofences");
            Preferences.Remove("currentCatalog");
            Preferences.Remove("currentStore");
            Preferences.Remove("allCategories");
            Preferences.Remove("shoppingListCollection");
            Preferences.Remove("faceId");
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }
}
