/*
 * Keeps a cache of StoreInfoModel entries from the stores API and answers closed or no-offers
 * questions for a Bkz from that cache. LoadUpdates requests every store and GetUpdateForStore
 * requests one. Both route the response to OnStoresApiRequestComplete, which detaches itself once
 * per completion. An "all" response replaces the cache. A single-store response patches an entry
 * already in the cache. Either case may publish a StoreUpdateEvent on the MessageBus.
 */
using EventBus.Maui;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using renbetro.Events;
using renbetro.Services.Storage;

namespace renbetro.Services.StoreInfo;

public class StoreUpdateService : IStoreUpdateService
{
    private IStorageService _storageService;
    private StoresApiInterface _storesApi;

    /// <summary>
    /// Starts empty, so HasUpdates is false and both queries return false until an "all" response
    /// with items arrives.
    /// </summary>
    private List<StoreInfoModel> _stores;
    
    public bool HasUpdates => _stores != null && _stores.Any();

    public StoreUpdateService(IStorageService storageService, StoresApiInterface storesApi)
    {
        _storageService = storageService;
        _storesApi = storesApi;

        _stores = new List<StoreInfoModel>();
    }

    public void LoadUpdates()
    {
        var t = $"{this}.LoadUpdates";
        
        try
        {
            // Nothing is removed first, so each call attaches the handler once more. Each
            // completion removes one attachment.
            ApiEvents.Instance.Stores.RequestComplete += OnStoresApiRequestComplete;
            _storesApi.GetAllStores();
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    public void GetUpdateForStore(string bkz)
    {
        var t = $"{this}.GetUpdateForStore";
        
        try
        {
            ApiEvents.Instance.Stores.RequestComplete += OnStoresApiRequestComplete;
            _storesApi.GetStore(bkz);
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }

    /// <summary>
    /// Uses the first cached entry whose StoreId equals bkz. No match or an error yields false.
    /// </summary>
    public bool StoreWithoutOffers(string bkz)
    {
        var t = $"{this}.StoreWithoutOffers";

        try
        {
            var stores = _stores.Where(s => s.StoreId.Equals(bkz));

            if (stores != null && stores.Any())
            {
                return stores.First().IsNotAdvertising;
            }
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }

        return false;
    }
    
    /// <summary>
    /// Same lookup as StoreWithoutOffers, returning IsClosed, with false as the fallback.
    /// </summary>
    public bool StoreIsClosed(string bkz)
    {
        var t = $"{this}.StoreIsClosed";

        try
        {
            var stores = _stores.Where(s => s.StoreId.Equals(bkz));

            if (stores != null && stores.Any())
            {
                return stores.First().IsClosed;
            }
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }

        return false;
    }

    private void OnStoresApiRequestComplete(object sender, StoreEventArgs e)
    {
        var t = $"{this}.OnStoresApiRequestComplete";

        try
        {
            ApiEvents.Instance.Stores.RequestComplete -= OnStoresApiRequestComplete;

            // Lowercasing lets "ALL" or "All" also match. A failed or empty "all" response also
            // fails the else-if test below, so it changes nothing.
            if (e.Bkz.ToLower().Equals("all") && e.IsSuccess && e.Items.Any())
            {
                // The whole cache is replaced whether or not it contains the saved store.
                _stores = e.Items;
                // If MyStore is null, the comparison is against null, nothing matches, and no
                // event is published.
                var store = _stores.Where(s => s.StoreId.Equals(_storageService.MyStore?.Bkz));

                if (store != null && store.Any())
                {
                    MessageBus.Instance.Publish(new StoreUpdateEvent("All stores updated.", store.First().StoreId,
                        store.First().IsClosed, store.First().IsNotAdvertising));
                }
            }
            else if (e.IsSuccess && e.Items.Any())
            {
                // Only the first returned item is used.
                var store = e.Items.First();
                // Stores not already cached are ignored, so a single-store response before any
                // "all" load changes nothing and publishes nothing.
                var stores = _stores.Where(s => s.StoreId.Equals(store.StoreId));

                if (stores != null && stores.Any())
                {
                    var oldStore = stores.First();
                    var index = _stores.IndexOf(oldStore);

                    // Only IsClosed, IsNotAdvertising and AdsCutOffDate are updated in place;
                    // every other cached field keeps its old value.
                    if (oldStore.IsClosed != store.IsClosed)
                    {
                        _stores[index].IsClosed = store.IsClosed;
                    }

                    if (oldStore.IsNotAdvertising != store.IsNotAdvertising)
                    {
                        _stores[index].IsNotAdvertising = store.IsNotAdvertising;
                    }

                    if (!oldStore.AdsCutOffDate.Equals(store.AdsCutOffDate))
                    {
                        _stores[index].AdsCutOffDate = store.AdsCutOffDate;
                    }

                    // This is published whenever the store is found in the cache, even if none of
                    // the three fields changed.
                    MessageBus.Instance.Publish(
                        new StoreUpdateEvent("Update recieved", store.StoreId, store.IsClosed, store.IsNotAdvertising));
                }
            }
        }
        catch (Exception exception)
        {
            Track.Exception(t, exception);
        }
    }
}
