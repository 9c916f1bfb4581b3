/*
 * Exercises the store-information and store-search singletons after Lib.PointLibraries has aimed
 * them at the configured hosts. Each call is started inside Lib.Next so the test waits for the
 * service's event, then reads the result the singleton kept.
 */
using Real.StoreInfo;
using Xunit;

namespace renbetro.Tests.Libraries;

/// <summary>004's jobs, through its singletons pointed at the hosts the remote config names.</summary>
[Collection("app")]
public class StoreInfoTests
{
    static async Task<List<string>> Found(Action call)
    {
        // The search call returns nothing, so the store numbers are read from SearchResult once
        // the event has fired.
        await Lib.Next<EventArgs>(StoreSearchService.Instance, nameof(StoreSearchService.SearchResultsReceived), call);
        return StoreSearchService.Instance.SearchResult.Results.Stores.Select(s => s.Bkz).ToList();
    }

    [Fact]
    public async Task Store_information_by_bkz()
    {
        await Lib.PointLibraries();
        var info = StoreInfoService.Instance;
        await Lib.Next<EventArgs>(info, nameof(StoreInfoService.StoreInformationReceived), () => info.GetStoreInformation("4021"));
        Assert.Equal((4021L, "renbetro Düsseldorf-Bilk", "22:00"), (info.StoreInformation.Store.Bkz, info.StoreInformation.Store.StoreName, info.StoreInformation.Store.MondayEnd));
        Assert.Equal(6, info.StoreInformation.Petrolstation.Fuels.Count);
        Assert.Equal((3, 2, 2), (info.StoreInformation.Services.Count, info.StoreInformation.Departments.Count, info.StoreInformation.Concessionaires.Count));
        await Lib.Next<EventArgs>(info, nameof(StoreInfoService.StoreInformationReceived), () => info.GetStoreInformation("1011"));
        // A store without a petrol station gives a null Petrolstation rather than an empty one.
        Assert.Null(info.StoreInformation.Petrolstation);
    }

    [Fact]
    public async Task Store_search_all_near_a_position_and_near_a_postcode()
    {
        await Lib.PointLibraries();
        var search = StoreSearchService.Instance;
        Assert.Equal(["4021", "4106", "4705", "1011"], await Found(search.GetAllStores));
        Assert.Equal(["4021"], await Found(() => search.GetStoresNearby(51.2254, 6.7763, 10)));
        // Sorted before comparing, so only the set of stores within the wider radius is checked,
        // not their order.
        Assert.Equal(["4021", "4106", "4705"], (await Found(() => search.GetStoresNearby(51.2254, 6.7763, 30))).Order());
        Assert.Equal(["4705"], await Found(() => search.GetStoresNearby("47051", 10)));
        Assert.Equal(["1011"], await Found(() => search.GetStoresNearby("10115", 5)));
    }
}
