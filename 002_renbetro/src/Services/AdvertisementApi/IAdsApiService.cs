/*
 * Declares a single call that requests advertisements and returns nothing.
 */
namespace renbetro.Services.AdvertisementApi;

public interface IAdsApiService
{
    void GetAds();
}
