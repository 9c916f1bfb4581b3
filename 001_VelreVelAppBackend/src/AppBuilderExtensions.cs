/*
 * Registers the backend API clients with the MAUI dependency container, so app code can ask for
 * each interface and get the matching implementation. The shared config service is a singleton, so
 * one instance holds the settings for the app's lifetime. Each API interface is transient, so
 * every resolve creates a new client.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;

namespace VelreVel.AppBackend;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseAppBackend(this MauiAppBuilder builder)
    {
        builder
           .Services
           .AddSingleton<ISharedApiConfigService, SharedApiConfigService>()
           .AddTransient<AdsApiInterface, AdsApi>()
           .AddTransient<AppConfigApiInterface, AppConfigApi>()
           .AddTransient<AppUserApiInterface, AppUserApi>()
           .AddTransient<CouponApiInterface, CouponApi>()
           .AddTransient<FeedApiInterface, FeedApi>()
           .AddTransient<GeofenceApiInterface, GeofenceApi>()
           .AddTransient<NoticeApiInterface, NoticeApi>()
           .AddTransient<OffersApiInterface, OffersApi>()
           .AddTransient<PushApiInterface, PushApi>()
           .AddTransient<StoresApiInterface, StoresApi>()
           .AddTransient<VersionApiInterface, VersionApi>()
           .AddTransient<EmployeeApiInterface, EmployeeApi>();

        // Returns the same builder so this call can be chained with other builder extensions.
        return builder;
    }
}
