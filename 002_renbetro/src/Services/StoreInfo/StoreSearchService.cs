/*
 * Wraps the backend store-search and store-info singletons behind an instance service. Each
 * request method first attaches a one-shot handler to the backend event and then starts the
 * request. When results arrive, the handler detaches itself, converts each backend store into a
 * Store model, and publishes a StoresReceivedEvent on the MessageBus. RefreshCurrentStore chains
 * onto that flow: it subscribes to the same bus event, calls GetAllStores, and saves the returned
 * store whose Bkz matches the stored MyStore. Store information results instead go straight into
 * the storage service's MyStoreInfo.
 */
using EventBus.Maui;
using Real.StoreInfo.Schemas.Search;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using renbetro.Events;
using renbetro.Services.Storage;
using Store = renbetro.Services.StoreInfo.Models.Store;

namespace renbetro.Services.StoreInfo;

public class StoreSearchService : IStoreSearchService
{
    /// <summary>
    /// Shared storage supplies MyStore.Bkz for lookups and receives the refreshed store and store
    /// information.
    /// </summary>
    private IStorageService _storageService;
    
    /// <summary>
    /// Each access returns the backend singleton, so every instance of this service attaches to the
    /// same backend object and its events.
    /// </summary>
    public Real.StoreInfo.StoreSearchService StoreSearchBackendService => Real.StoreInfo.StoreSearchService.Instance;

    public StoreSearchService(IStorageService storageService)
    {
        _storageService = storageService;
    }

    public void GetStoresNearMe(double latitude, double longitude, int radius)
    {
        var t = $"{ToString()}.GetStoresNearMe";
        
        try
        {
            // Removing before adding keeps at most one attachment of this handler, so repeated
            // calls do not publish each result more than once.
            StoreSearchBackendService.SearchResultsReceived -= OnStoreSearchResultsReceived;
            StoreSearchBackendService.SearchResultsReceived += OnStoreSearchResultsReceived;
            StoreSearchBackendService.GetStoresNearby(latitude, longitude, radius);
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    /// <summary>
    /// Same flow as the coordinate overload, with free text as the search location. Both overloads
    /// share OnStoreSearchResultsReceived.
    /// </summary>
    public void GetStoresNearMe(string text, int radius)
    {
        var t = $"{ToString()}.GetStoresNearMe";
        
        try
        {
            StoreSearchBackendService.SearchResultsReceived -= OnStoreSearchResultsReceived;
            StoreSearchBackendService.SearchResultsReceived += OnStoreSearchResultsReceived;
            StoreSearchBackendService.GetStoresNearby(text, radius);
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    public void GetAllStores()
    {
        var t = $"{ToString()}.GetAllStores";
        
        try
        {
            StoreSearchBackendService.SearchResultsReceived -= OnAllStoresReceived;
            StoreSearchBackendService.SearchResultsReceived += OnAllStoresReceived;
            StoreSearchBackendService.GetAllStores();
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    /// <summary>
    /// MyStore is read inside the try. If reading Bkz throws, the handler is already attached but
    /// no request is sent, and the exception is logged.
    /// </summary>
    public void GetStoreInformations()
    {
        var t = $"{ToString()}.GetStoreInformations";
        
        try
        {
            Real.StoreInfo.StoreInfoService.Instance.StoreInformationReceived -= OnStoreInformationReceived;
            Real.StoreInfo.StoreInfoService.Instance.StoreInformationReceived += OnStoreInformationReceived;
            Real.StoreInfo.StoreInfoService.Instance.GetStoreInformation(_storageService.MyStore.Bkz);
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    /// <summary>
    /// Kept so AllStoresReceived can cancel this exact subscription after its first delivery.
    /// </summary>
    private EventBus.Maui.Interfaces.ISubscription<StoresReceivedEvent> _storesReceivedEventSub;
    
    public void RefreshCurrentStore()
    {
        var t = $"{this}.RefreshCurrentStore";
        
        try
        {
            // The subscription must exist before GetAllStores starts, or the published result
            // could be missed. It handles the first StoresReceivedEvent on the bus, whichever
            // method published it.
            _storesReceivedEventSub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(AllStoresReceived);
            GetAllStores();
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    private void OnStoreSearchResultsReceived(object sender, EventArgs e)
    {
        var t = $"{ToString()}.OnStoreSearchResultsReceived";
        
        try
        {
            // Detaching first makes the handler one-shot, even when the sender check below fails.
            StoreSearchBackendService.SearchResultsReceived -= OnStoreSearchResultsReceived;

            // A sender of any other type produces no event, and the handler stays detached.
            if (sender is not Real.StoreInfo.StoreSearchService service)
                return;

            var stores = new ObservableCollection<Store>();
            
            foreach (var Store in service.SearchResult.Results.Stores)
            {
                stores.Add(new Store(Store));
            }

            // The message text is empty. Subscribers receive a new collection built on each call.
            MessageBus.Instance.Publish(new StoresReceivedEvent("", stores));
        }
        catch (Exception exception)
        {
            Track.Exception(t, exception);
        }
    }

    /// <summary>
    /// Performs the same conversion as OnStoreSearchResultsReceived, but as a separate delegate, so
    /// detaching it affects only subscriptions made by GetAllStores.
    /// </summary>
    private void OnAllStoresReceived(object sender, EventArgs e)
    {
        var t = $"{ToString()}.OnAllStoresReceived";
        
        try
        {
            StoreSearchBackendService.SearchResultsReceived -= OnAllStoresReceived;

            if (sender is not Real.StoreInfo.StoreSearchService service)
                return;

            var stores = new ObservableCollection<Store>();
            
            foreach (var Store in service.SearchResult.Results.Stores)
            {
                stores.Add(new Store(Store));
            }

            MessageBus.Instance.Publish(new StoresReceivedEvent("", stores));
        }
        catch (Exception exception)
        {
            Track.Exception(t, exception);
        }
    }

    private void OnStoreInformationReceived(object sender, EventArgs e)
    {
        var t = $"{ToString()}.OnStoreInformationReceived";
        
        try
        {
            if (sender is not Real.StoreInfo.StoreInfoService storeInfoService)
                return;
            
            // Replaces any previously stored information with a model built from the backend
            // service's current state.
            _storageService.MyStoreInfo = new Models.StoreInformation(storeInfoService);
        }
        catch (Exception exception)
        {
            Track.Exception(t, exception);
        }
    }

    private void AllStoresReceived(StoresReceivedEvent e)
    {
        var t = $"{this}.AllStoresReceived";
        
        try
        {
            // Unsubscribes first, so only one event is handled even if saving fails.
            MessageBus.Instance.UnSubscribe(_storesReceivedEventSub);
            
            // A null or empty result leaves the saved store unchanged.
            if (e != null && e.Stores != null && e.Stores.Any())
            {
                // With saved Bkz "1234" and results "1000" and "1234", the second store is saved.
                // If nothing matches, nothing is saved. A result with a null Bkz throws here, and
                // the exception is logged.
                var store = e.Stores?.Where(s => s.Bkz.Equals(_storageService.MyStore.Bkz)).FirstOrDefault();

                if (store != null)
                {
                    _storageService.SaveMyStore(store);
                }
            }
        }
        catch (Exception ex)
        {
            Track.Exception(t, ex);
        }
    }
}
