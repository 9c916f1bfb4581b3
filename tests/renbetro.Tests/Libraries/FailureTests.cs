/*
 * Checks how each library reports failure when the network is off and when the backend rejects the
 * token. The stores API reports through a RequestComplete event, the others through their returned
 * values. Network access is restored in finally so later tests in the shared collection run
 * online.
 */
using Microsoft.Maui.Networking;
using QualaLia;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using Xunit;

namespace renbetro.Tests.Libraries;

/// <summary>An offline call and a refused call report failure through each library's own path.</summary>
[Collection("app")]
public class FailureTests
{
    /// <summary>
    /// GetAllStores returns no result. Its outcome arrives as StoreEventArgs on
    /// ApiEvents.Instance.Stores.
    /// </summary>
    static Task<StoreEventArgs> AllStores(StoresApiInterface api) =>
        Lib.Next<StoreEventArgs>(ApiEvents.Instance.Stores, nameof(StoreEvents.RequestComplete), api.GetAllStores);

    [Fact]
    public async Task Offline_and_refused_calls_report_failure()
    {
        await Lib.PointLibraries();
        Connectivity.SetNetworkAccess(NetworkAccess.None);
        try
        {
            var offline = await AllStores(Lib.Api<StoresApiInterface>());
            Assert.Equal((false, "APP CURRENTLY OFFLINE"), (offline.IsSuccess, offline.Message));
            Assert.Equal("failed", (await Lib.Api<OffersApiInterface>().GetOffers("4021", 1, "de")).Stat);
            Assert.Equal("Offline", (await Lib.Api<EmployeeApiInterface>().Verify("100234", "8812")).Message);
            Assert.Null(await OffersService.Instance.GetOffersForPage("4021", 1));
        }
        finally
        {
            Connectivity.SetNetworkAccess(NetworkAccess.Internet);
        }

        // A wrong token builds a separate service provider whose calls the server refuses.
        var refused = await AllStores(Lib.Api<StoresApiInterface>("wrong-token"));
        Assert.Equal((false, "BadRequest - FAILED"), (refused.IsSuccess, refused.Message));
        Assert.Null(await Lib.Api<AppConfigApiInterface>("wrong-token").GetConfig("com.example.mobileapp", "Android"));
        var verify = await Lib.Api<EmployeeApiInterface>("wrong-token").Verify("100234", "8812");
        Assert.False(verify.IsVerified);
    }
}
