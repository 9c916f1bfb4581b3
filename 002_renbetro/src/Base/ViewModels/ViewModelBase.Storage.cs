/*
 * Gives every view model protected access to the app's saved settings. Most members pass straight
 * through to _storageService, so derived view models can read and write profile data, consents,
 * wine list layout and sorting, filters, feedback and gift flags, and product list collections
 * without touching storage themselves. Only a few members add logic. GetConsumer substitutes a
 * resource default, and DeleteDataOnDevice clears both the account and drive stores. The two
 * Initialize methods copy the stored home store and order store into the base class's _myStore and
 * _storeForOrder fields.
 */
namespace renbetro.Base.ViewModels;

public abstract partial class ViewModelBase
{
    #region Methoden
    protected void SetLastDateWineDelivery(Store store)
    {
        _storageService.SetLastDateWineDelivery(store);
    }

    protected void SetLastStoreOverview()
    {
        _storageService.SetLastStoreOverview();
    }

    protected void SetLastStoreOrder(StoreOpeningHours storeOpeningHours)
    {
        _storageService.SetLastStoreOrder(storeOpeningHours);
    }

    protected string GetName()
    {
        return _storageService.GetName();
    }

    protected void SetName(string name)
    {
        _storageService.SetName(name);
    }

    /// <summary>
    /// Returns the stored consumer value. When storage returns null or an empty string, it falls
    /// back to the localized App_Package_Type_Consumer resource, so callers get that default
    /// instead.
    /// </summary>
    protected string GetConsumer()
    {
        string consumer = _storageService.GetConsumer();
        if (string.IsNullOrEmpty(consumer))
        {
            consumer = Resources.Strings.Resource.App_Package_Type_Consumer;
        }

        return consumer;
    }

    protected void SetConsumer(string consumer)
    {
        _storageService.SetConsumer(consumer);
    }

    protected DateTime GetBirthday()
    {
        return _storageService.GetBirthday();
    }

    protected void SetBirthday(DateTime birthday)
    {
        _storageService.SetBirthday(birthday);
    }

    protected string GetEmail()
    {
        return _storageService.GetEmail();
    }

    protected void SetEmail(string email)
    {
        _storageService.SetEmail(email);
    }

    protected string GetSalutation()
    {
        return _storageService.GetSalutation();
    }

    protected void SetSalutation(string salutation)
    {
        _storageService.SetSalutation(salutation);
    }

    protected string GetFirstName()
    {
        return _storageService.GetFirstName();
    }

    protected void SetFirstName(string firstName)
    {
        _storageService.SetFirstName(firstName);
    }

    protected string GetLastName()
    {
        return _storageService.GetLastName();
    }

    protected void SetLastName(string lastName)
    {
        _storageService.SetLastName(lastName);
    }

    protected string GetStoreNumber()
    {
        return _storageService.GetStoreNumber();
    }

    protected void SetStoreNumber(string storeNumber)
    {
        _storageService.SetStoreNumber(storeNumber);
    }

    protected bool GetNewsletterConsent()
    {
        return _storageService.GetNewsletterConsent();
    }

    protected void SetNewsletterConsent(bool value)
    {
        _storageService.SetNewsletterConsent(value);
    }

    protected bool GetRadarConsent()
    {
        return _storageService.GetRadarConsent();
    }

    protected void SetRadarConsent(bool value)
    {
        _storageService.SetRadarConsent(value);
    }

    protected bool GetOneSignalConsent()
    {
        return _storageService.GetOneSignalConsent();
    }

    protected void SetOneSignalConsent(bool value)
    {
        _storageService.SetOneSignalConsent(value);
    }

    protected string GetLayoutWineList()
    {
        return _storageService.GetLayoutWineList();
    }

    protected void SetLayoutWineList(string value)
    {
        _storageService.SetLayoutWineList(value);
    }

    protected string GetLayoutWineListFilterAndSorting()
    {
        return _storageService.GetLayoutWineListFilterAndSorting();
    }

    protected void SetLayoutWineListFilterAndSorting(string value)
    {
        _storageService.SetLayoutWineListFilterAndSorting(value);
    }

    /// <summary>
    /// Calls SetStoresFilter on the storage service, which is a different storage method from the
    /// SetStoreFilter used two members below.
    /// </summary>
    protected void SetStoresFilter(FilterWineStores filter)
    {
        _storageService.SetStoresFilter(filter);
    }

    protected FilterWineStores GetStoreFilter()
    {
        return _storageService.GetStoreFilter();
    }

    protected void SetStoreFilter(FilterWineStores filter)
    {
        _storageService.SetStoreFilter(filter);
    }

    /// <summary>
    /// Marks the first wine list load as finished in storage;
    /// GetFirstWineListLoadingEndedSuccessfully reads that flag back.
    /// </summary>
    protected void FirstWineListLoadEndedSuccessfully()
    {
        _storageService.FirstWineListLoadEndedSuccessfully();
    }

    protected bool GetFirstWineListLoadingEndedSuccessfully()
    {
        return _storageService.GetFirstWineListLoadingEndedSuccessfully();
    }

    /// <summary>
    /// Stores the sort order through the storage service's SetStatusSortWineList, and
    /// GetStatusWineList reads it back through GetStatusSortWineList, so these wrapper names differ
    /// from the storage calls they make.
    /// </summary>
    protected void SetStatusWineList(Util.Enum.OrderWineListBy value)
    {
        _storageService.SetStatusSortWineList(value);
    }

    protected Util.Enum.OrderWineListBy GetStatusWineList()
    {
        return _storageService.GetStatusSortWineList();
    }

    protected void SetStatusLayoutWineList(Util.Enum.LayoutWineList value)
    {
        _storageService.SetStatusLayoutWineList(value);
    }

    protected Util.Enum.LayoutWineList GetStatusLayoutWineList()
    {
        return _storageService.GetStatusLayoutWineList();
    }

    /// <summary>
    /// Wipes both local stores, the account store first and then the drive store; anything held
    /// only in either of them is gone after this call.
    /// </summary>
    protected void DeleteDataOnDevice()
    {
        _storageService.LocalAccount.DeleteAll();
        _storageService.LocalDrive.DeleteAll();
    }

    protected bool GetWelcomeGiftSent()
    {
        return _storageService.GetWelcomeGiftSent();
    }

    protected void SetWelcomeGiftSent(bool value)
    {
        _storageService.SetWelcomeGiftSent(value);
    }

    protected bool GetFeedbackSent()
    {
        return _storageService.GetFeedbackSent();
    }

    protected void SetFeedbackSent(bool value)
    {
        _storageService.SetFeedbackSent(value);
    }

    protected string GetDataCard()
    {
        return _storageService.GetDataCard();
    }

    /// <summary>
    /// Asks storage to increment the data card value; GetDataCard and GetDataCardDate read the
    /// stored data card values back.
    /// </summary>
    protected void IncrementDataCard()
    {
        _storageService.IncrementDataCard();
    }

    protected DateTime GetDataCardDate()
    {
        return _storageService.GetDataCardDate();
    }

    protected List<ProductFilter> GetProductListCollection()
    {
        return _storageService.GetProductListCollection();
    }

    protected void SaveProductListCollection(List<ProductFilter> productList)
    {
        _storageService.SaveProductListCollection(productList);
    }

    protected List<ProductFilter> GetUserIndividualProductListCollection()
    {
        return _storageService.GetUserIndividualProductListCollection();
    }

    protected void SaveUserIndividualProductListCollection(List<ProductFilter> productList)
    {
        _storageService.SaveUserIndividualProductListCollection(productList);
    }

    /// <summary>
    /// Builds a fresh Store for _myStore that holds only the stored home store's latitude,
    /// longitude, StoreType and Bkz; the other fields of the new Store keep their defaults.
    /// Storage's MyStore and its GeoLocation must both be set, because both are dereferenced
    /// without checks. The Store and GeoLocation objects are new, so changing them does not alter
    /// the instances held by storage.
    /// </summary>
    protected void InitializeMyStore()
    {
        _myStore = new Store()
        {
            GeoLocation = new()
            {
                Latitude = _storageService.MyStore.GeoLocation.Latitude,
                Longitude = _storageService.MyStore.GeoLocation.Longitude,
            },
            StoreType = _storageService.MyStore.StoreType,
            Bkz = _storageService.MyStore.Bkz
        };
    }

    /// <summary>
    /// Builds _storeForOrder from storage's OrderStore. Besides the coordinates it copies the full
    /// address and contact data (street, house number, postal code, city, country, phone, email),
    /// plus StoreType, TypeId, Status and Bkz, which is more than InitializeMyStore copies.
    /// OrderStore and its GeoLocation must be non-null. New Store and GeoLocation instances are
    /// created, so edits to _storeForOrder's location do not reach storage.
    /// </summary>
    protected void InitializeStoreForOrder()
    {
        _storeForOrder = new()
        {
            GeoLocation = new()
            {
                Latitude = _storageService.OrderStore.GeoLocation.Latitude,
                Longitude = _storageService.OrderStore.GeoLocation.Longitude,
                Street = _storageService.OrderStore.GeoLocation.Street,
                HouseNumber = _storageService.OrderStore.GeoLocation.HouseNumber,
                PostalCode = _storageService.OrderStore.GeoLocation.PostalCode,
                City = _storageService.OrderStore.GeoLocation.City,
                Country = _storageService.OrderStore.GeoLocation.Country,
                Phone = _storageService.OrderStore.GeoLocation.Phone,
                Email = _storageService.OrderStore.GeoLocation.Email,
            },

            StoreType = _storageService.OrderStore.StoreType,
            TypeId = _storageService.OrderStore.TypeId,
            Status = _storageService.OrderStore.Status,
            Bkz = _storageService.OrderStore.Bkz
        };
    }
    #endregion

}
