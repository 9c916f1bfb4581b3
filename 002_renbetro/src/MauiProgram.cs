using System.Reflection;
using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.DependencyInjection;
using FFImageLoading.Maui;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Compatibility.Hosting;
using renbetro.Base.ViewModels;
using renbetro.Components.Views;
using renbetro.Customer;
using renbetro.Customer.Account.Views;
using renbetro.Customer.Account.ViewModels;
using renbetro.Customer.Language.Views;
using renbetro.Customer.Language.ViewModels;
using renbetro.Customer.Dashboard.Views;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Features.CouponCenter.ViewModels;
using renbetro.Features.CouponCenter.Views;
using renbetro.Features.Geofencing;
using renbetro.Features.Geofencing.Jobs;
using renbetro.Features.Alerts.Views;
using renbetro.Features.Alerts.ViewModels;
using renbetro.Features.OnBoarding.ViewModels;
using renbetro.Features.OnBoarding.Views;
#if ANDROID
using renbetro.Platforms.Android.Handlers;
#endif
using renbetro.Services.AdvertisementApi;
using renbetro.Services.BarcodeSearch;
using renbetro.Services.Employee;
using renbetro.Services.Configuration;
using renbetro.Services.Configuration.Models;
using renbetro.Services.CouponCenter;
using renbetro.Services.FeedApi;
using renbetro.Services.Identity;
using renbetro.Services.Manager;
using renbetro.Services.Notification;
using renbetro.Services.ShoppingList;
using renbetro.Services.StoreInfo;
using renbetro.Services.Storage;
using renbetro.Services.VersionAppInfo;
using renbetro.Services.WeeklyOffers;
using renbetro.Services.CloseApplication;
using renbetro.Services.Language;
#if ANDROID
using renbetro.Handlers;
#endif
using renbetro.Customer.Shared.ViewModels;
using Controls.UserDialogs.Maui;
using ZXing.Net.Maui.Controls;
using Microsoft.Maui.LifecycleEvents;
using VelreVel.AppBackend;
using Shiny;
using Plugin.Maui.ScreenBrightness;
using SkiaSharp.Views.Maui.Controls.Hosting;
using renbetro.Customer.WeeklyOffers.ViewModels;
using renbetro.Customer.WeeklyOffers.Views;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Customer.StoreDetail.ViewModels;
using renbetro.Customer.ShoppingList.ViewModels;
using renbetro.Customer.ShoppingList.Views;
using renbetro.Employee.Account.ViewModels;
using renbetro.Employee.Account.Views;

namespace renbetro;
public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var appSettings = "renbetro.appsettings.json";

        using Stream stream = assembly.GetManifestResourceStream(appSettings);
        var appSettingsConfigBuilder = new ConfigurationBuilder()
            .AddJsonStream(stream)
            .Build();

        var settings = appSettingsConfigBuilder.GetRequiredSection("Settings").Get<Settings>();

        var builder = MauiApp.CreateBuilder();
        builder.Configuration.AddConfiguration(appSettingsConfigBuilder);

        var shinyConfigJob = new Shiny.Jobs.JobInfo("DailyPositionCheckJob", typeof(DailyPositionCheckJob), false, null, Shiny.Jobs.InternetAccess.Any, false, true, true);

        var shinyDelayJobInfo = new Shiny.Jobs.JobInfo("WeeklyGeofenceCallJobs", typeof(WeeklyGeofenceCallJobs), false, null, Shiny.Jobs.InternetAccess.Any, false, true, true);

        builder
            .UseMauiCompatibility()
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseSkiaSharp()
            .UseBarcodeReader()
            .UseShiny()
            .UseFFImageLoading()
            .UseAppBackend()
            .UseUserDialogs(true, () =>
            {
                HudDialogConfig.DefaultMessageFontSize = 12;
                HudDialogConfig.DefaultLoaderColor = Color.FromArgb("#E65028");
                HudDialogConfig.DefaultProgressColor = Color.FromArgb("#E65028");
            })
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("Inter-Bold.ttf", "ProBold");
                fonts.AddFont("Inter-Light.ttf", "ProLight");
                fonts.AddFont("Inter-Medium.ttf", "ProSemiBold");
                fonts.AddFont("Inter-Regular.ttf", "ProRegular");
                fonts.AddFont("Linearicons.ttf", "LinearIcons");
                fonts.AddFont("OpenSans-BoldItalic.ttf", "OpenBoldItalic");
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                fonts.AddFont("payback-bold.ttf", "PaybackBold");
                fonts.AddFont("payback-light.ttf", "PaybackLight");
                fonts.AddFont("payback-regular.ttf", "PaybackRegular");
                fonts.AddFont("VerveineRegular.TTF", "SignPainter");
            })
#if ANDROID
            .ConfigureMauiHandlers(handlers =>
            {
                FormHandler.RemoveBorders();
                handlers.AddHandler(typeof(HybridWebView), typeof(HybridWebViewHandler));
                handlers.AddHandler(typeof(SearchBar), typeof(SearchBarHandler));
            })
#endif
            .Services
                .AddLogging(logging =>
                {
                    logging.ClearProviders();
                    logging.AddConsole();
                })
                .AddSingleton<IStorageService, StorageService>()
                .AddSingleton<IAppUserService, AppUserService>()
                .AddSingleton<IConfigurationService, ConfigurationService>()
                .AddSingleton<ICouponCenterService, CouponCenterService>()
                .AddSingleton<ILanguageService, LanguageService>()
                .AddSingleton<IOneSignalService, OneSignalService>()
                .AddSingleton<IShoppingListService, ShoppingListService>()
                .AddSingleton<IStoreSearchService, StoreSearchService>()
                .AddSingleton<IStoreUpdateService, StoreUpdateService>()
                .AddSingleton<IServiceManager, ServiceManager>()
                .AddSingleton<IFeedApiService, FeedApiService>()
                .AddSingleton<IAdsApiService, AdsApiService>()
                .AddSingleton<BarcodeSearchService>()
                .AddSingleton<IWeeklyOffersService, WeeklyOffersService>()
                .AddSingleton<IVersionAppInfoService, VersionAppInfoService>()
                .AddTransient<ICloseApplicationService, CloseApplicationService>()
                .AddSingleton<IEmployeeService, EmployeeService>()
                .AddGeofencing<GeofenceDelegate>()
                .AddJob(shinyConfigJob)
                .AddJob(shinyDelayJobInfo)
                .AddSingleton<IScreenBrightness>(ScreenBrightness.Default)
                .AddSingleton<CustomerAppShell, CustomerAppShellViewModel>()
                // SwitchLanguage
                .AddTransientWithShellRoute<LangSwitcherPage, LangSwitcherViewModel>("LangSwitcherPage")
                // Important alerts
                .AddTransientWithShellRoute<MandatoryUpdatePage, MandatoryUpdatePageViewModel>("MandatoryUpdate")
                .AddTransientWithShellRoute<ClosingDownPage, ClosingDownPageViewModel>("ClosingDownPage")
                .AddTransientWithShellRoute<OnBoardingPage, OnBoardingPageViewModel>("OnBoardingPage")
                .AddTransientWithShellRoute<PermissionsPage, PermissionsPageViewModel>("PermissionsPage")
                .AddTransient<DashboardPage, DashboardPageViewModel>()
                .AddTransientWithShellRoute<PromotionPage, PromotionPageViewModel>("PromotionPage")
                .AddTransientWithShellRoute<StoreDetailPage, StoreDetailPageViewModel>("StoreDetailPage")
                // Legal
                .AddTransient<CustomerServicePage, SettingsPageViewModel>()
                .AddTransient<LegalPage, SettingsPageViewModel>()
                .AddTransientWithShellRoute<SettingsPage, SettingsPageViewModel>("SettingsPage")
                .AddTransientWithShellRoute<WebViewPage, WebViewPageViewModel>("WebViewPage")
                .AddTransientWithShellRoute<StoreDetailPage, StoreDetailPageViewModel>("StoreDetailPage")
                // Coupon Center
                .AddTransientWithShellRoute<CouponCenterPage, CouponCenterPageViewModel>("CouponCenterPage")
                .AddTransientWithShellRoute<CouponDetailsPage, CouponDetailsPageViewModel>("CouponDetailsPage")
                // Shopping List
                .AddTransient<ShoppingListOverviewPage, ShoppingListOverviewPageViewModel>()
                .AddTransientWithShellRoute<ShoppingListPage, ShoppingListPageViewModel>("ShoppingListPage")
                .AddTransient<WeeklyOffersPage, WeeklyOffersPageViewModel>()
                .AddTransientWithShellRoute<WeeklyOffersOverviewPage, ViewModelBase>("WeeklyOffersOverviewPage")
                .AddTransientWithShellRoute<ProductDetailsPage, ViewModelBase>("ProductDetailsPage")
                // Employee Tasks
                .AddTransientWithShellRoute<AccountEmployeeScanPage, AccountEmployeeScanPageViewModel>("AccountEmployeeScanPage")
                .AddTransientWithShellRoute<AccountEmployeeOverviewPage, AccountEmployeeOverviewPageViewModel>("AccountEmployeeOverviewPage");

        builder.ConfigureLifecycleEvents(lifecycle =>
        {
#if ANDROID
            lifecycle.AddAndroid(android => android
                .OnCreate((activity, _) =>
                {
                    const string ActionView = "android.intent.action.VIEW";
                    var action = activity.Intent?.Action;
                    var data = activity.Intent?.Data?.ToString();

                    if (action == ActionView && data != null)
                    {
                        HandleAppLink(data);
                    }
                }));
#endif
        });

        var mauiApp = builder.Build();
        Ioc.Default.ConfigureServices(mauiApp.Services);
        return mauiApp;
    }

    private static void HandleAppLink(string url)
    {
        if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var uri))
        {
            App.Current?.SendOnAppLinkRequestReceived(uri);
        }
    }
}
