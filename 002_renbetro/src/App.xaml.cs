using EventBus.Maui;
using EventBus.Maui.Interfaces;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
#endif
using renbetro.Events;
using renbetro.Features.Alerts.Views;
using renbetro.Features.OnBoarding.ViewModels;
using renbetro.Features.OnBoarding.Views;
using renbetro.Platforms.Android.Helpers;
using renbetro.Services.Configuration;
using renbetro.Services.CouponCenter;
using renbetro.Services.Employee;
using renbetro.Services.Language;
using renbetro.Services.Manager;
using renbetro.Services.Models;
using renbetro.Services.Notification;
using renbetro.Services.ShoppingList;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Services.VersionAppInfo;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace renbetro;
public partial class App : Application
{
    public static string AppName = "renbetro";

    private IConfigurationService _configurationService;
    private ICouponCenterService _couponCenterService;
    private ILanguageService _languageService;
    private IOneSignalService _oneSignalService;
    private IServiceManager _serviceManager;
    private IShoppingListService _shoppingListService;
    private IStorageService _storageService;
    private IStoreUpdateService _storeUpdateService;
    private ISubscription<AppLifecycleEventAppLink> AppLinkSub;
    private ISubscription<AppLifecycleEventStartupComplete> AppStartupCompleteSub;
    private ISubscription<TrackingTransparencyPermissionEvent> TrackingEventSub;
    public static string AppTheme { get; set; }
    public static DateTime ClosingDownDate = new DateTime(2024, 3, 24);
    public App
    (
        IConfigurationService configurationService,
        IStorageService storageService,
        ICouponCenterService couponCenterService,
        ILanguageService languageService,
        IOneSignalService oneSignalService,
        IServiceManager serviceManager,
        IShoppingListService shoppingListService,
        IStoreUpdateService storeUpdateService,
        IStoreSearchService storeSearchService,
        IVersionAppInfoService versionAppInfoService,
        IEmployeeService employeeService
    )
    {
        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
        {
            Sentry.SentrySdk.CaptureException(e.ExceptionObject as Exception);
        };

        TaskScheduler.UnobservedTaskException += (_, e) =>
        {
            Sentry.SentrySdk.CaptureException(e.Exception);
            e.SetObserved();
        };

        _configurationService = configurationService;
        _couponCenterService = couponCenterService;
        _languageService = languageService;
        _oneSignalService = oneSignalService;
        _serviceManager = serviceManager;
        _shoppingListService = shoppingListService;
        _storageService = storageService;
        _storeUpdateService = storeUpdateService;

        _ = Task.Run(
            () => _configurationService.GetRemoteConfig())
                .Result;
        _storageService.Start();
        _couponCenterService.Start();
        versionAppInfoService.Start();
        employeeService.Start();

        InitializeComponent();

        if (VersionTracking.IsFirstLaunchForCurrentBuild &&
            !VersionTracking.IsFirstLaunchEver)
        {
            try
            {
#if ANDROID
                Android.App.Application.Context.CacheDir.Delete();
#endif
            }
            catch (Exception ex)
            {
                Track.Exception($"{this}.Ctor", ex);
            }
        }

        _languageService.Init();

        if (DateTime.Now < ClosingDownDate)
        {
            if (_serviceManager.IsOnBoardingComplete())
            {
                MainPage = CommunityToolkit.Mvvm
                           .DependencyInjection
                           .Ioc
                           .Default
                           .GetService<Customer.CustomerAppShell>();
            }
            else
            {
                MainPage = new NavigationPage(
                    new PermissionsPage(
                        CommunityToolkit.Mvvm.DependencyInjection
                            .Ioc.Default.GetService<PermissionsPageViewModel>(),
                        true));
            }
        }
        else
        {
            MainPage = CommunityToolkit.Mvvm
                           .DependencyInjection.Ioc
                           .Default.GetService<ClosingDownPage>();
        }

        AppLinkSub = MessageBus.Instance.Subscribe<AppLifecycleEventAppLink>(OnAppLifecycleEventAppLink);
        AppStartupCompleteSub = MessageBus.Instance.Subscribe<AppLifecycleEventStartupComplete>(OnAppLifecycleEventStartupComplete);
        TrackingEventSub = MessageBus.Instance.Subscribe<TrackingTransparencyPermissionEvent>(OnTrackingTransparencyPermissionEvent);
    }

    protected override Window CreateWindow(IActivationState activationState)
    {
        try
        {
            return new Base.AppWindow(_configurationService)
            {
                Page = MainPage
            };
        }
        catch (InvalidOperationException)
        {
            return base.CreateWindow(activationState);
        }
    }
    protected override void OnStart()
    {
        MessageBus.Instance.Publish(new AppLifecycleEventStart("Start Event Triggered"));
        _serviceManager.OnStartOrResume();

        if (!DeviceInfo.Manufacturer.ToUpper().Equals("HUAWEI"))
        {
            RegisterDeeplinks();
        }

        Real.AppAnalytics.Analytics.Instance.Init(Guid.NewGuid().ToString());
        Real.AppAnalytics.Analytics.Instance.OnStart();

        _shoppingListService.LoadShoppingListCollection();
        _storeUpdateService.LoadUpdates();


        this.Dispatcher.StartTimer(TimeSpan.FromMilliseconds(500), () =>
        {
            MessageBus.Instance.Publish(new AppLifecycleEventFinishedLaunching("Finished Launching Triggered"));
            return false;
        });
    }

    protected override void OnSleep()
    {
        string methodFullName = $"{this}.OnSleep";
        try
        {
            MessageBus.Instance.Publish(new AppLifecycleEventSleep("Sleep Event Triggered"));

            Real.AppAnalytics.Analytics.Instance.OnSleep();
        }
        catch (Exception exc)
        {
            Track.Exception(methodFullName, exc);
        }
    }

    protected override void OnResume()
    {
        string methodFullName = $"{this}.OnResume";
        try
        {
            MessageBus.Instance.Publish(new AppLifecycleEventResume("Resume Event Triggered"));

            _couponCenterService.Resume();
            _serviceManager.OnStartOrResume();

            Real.AppAnalytics.Analytics.Instance.OnResume();
        }
        catch (Exception exc)
        {
            Track.Exception(methodFullName, exc);
        }
    }

    private void RegisterDeeplinks()
    {
#if ANDROID
        Microsoft.Maui.Controls.Application.Current?
            .SetAppIndexingProvider(
                new AndroidAppIndexProvider(Platform.CurrentActivity));
#endif

        var testing = 0;
        Assembly? _assembly = IntrospectionExtensions.GetTypeInfo(
                                typeof(App)).Assembly;

        AppLinkEntry appLinkHomepage = new AppLinkEntry
        {
            Title = "Vorteile & Services",
            Description = "Entdecke die vielen Vorteile und Services von Marktplus!",
            AppLinkUri = new Uri("https://www.renbetro.example/markt/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkHomepage.KeyValues.Add("contentType", "HOME");
        appLinkHomepage.KeyValues.Add("appName", AppName);
        appLinkHomepage.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("Homepage", appLinkHomepage.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkHomepage);
        }

        AppLinkEntry appLinkPayback = new AppLinkEntry
        {
            Title = $"PAYBACK Punkte sammeln bei Marktplus",
            Description = $"PAYBACK und Marktplus bietet Dir eine ganze Menge",
            AppLinkUri = new Uri($"https://www.renbetro.example/payback/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkPayback.KeyValues.Add("contentType", "PAYBACK");
        appLinkPayback.KeyValues.Add("appName", AppName);
        appLinkPayback.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("Payback", appLinkPayback.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkPayback);
        }



        AppLinkEntry appLinkPaybackEVoucher = new AppLinkEntry
        {
            Title = $"Digitale Einkaufsgutscheine",
            Description = $"Zur Verrechnung mit deinem Einkaufswert an der Kasse\n\n",
            AppLinkUri = new Uri($"https://www.renbetro.example/payback/einkaufsgutscheine/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkPaybackEVoucher.KeyValues.Add("contentType", "PAYBACK");
        appLinkPaybackEVoucher.KeyValues.Add("appName", AppName);
        appLinkPaybackEVoucher.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("PaybackEvoucher", appLinkPaybackEVoucher.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkPaybackEVoucher);
        }


        AppLinkEntry appLinkPaybackECoupons = new AppLinkEntry
        {
            Title = $"eCoupons",
            Description = $"Noch mehr PAYBACK Punkte im Markt und auf renbetro.example mit Coupons sammeln",
            AppLinkUri = new Uri($"https://www.renbetro.example/payback/ecoupon/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkPaybackECoupons.KeyValues.Add("contentType", "PAYBACK");
        appLinkPaybackECoupons.KeyValues.Add("appName", AppName);
        appLinkPaybackECoupons.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("PaybackECoupons", appLinkPaybackECoupons.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkPaybackECoupons);
        }





        AppLinkEntry appLinkLoyalty = new AppLinkEntry
        {
            Title = $"Treueaktion",
            Description = $"Jetzt freischalten und digitale Treuemarken sammeln!",
            AppLinkUri = new Uri($"https://www.renbetro.example/treue/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkLoyalty.KeyValues.Add("contentType", "TREUE");
        appLinkLoyalty.KeyValues.Add("appName", AppName);
        appLinkLoyalty.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("Loyalty", appLinkLoyalty.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkLoyalty);
        }


        AppLinkEntry appLinkBarcode = new AppLinkEntry
        {
            Title = $"Barcode Scanner",
            Description = $"Jetzt informationen zu Produkten deines Marktplus Marktes erhalten!",
            AppLinkUri = new Uri($"https://www.renbetro.example/markt/suche/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkBarcode.KeyValues.Add("contentType", "BARCODE");
        appLinkBarcode.KeyValues.Add("appName", AppName);
        appLinkBarcode.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("Barcode", appLinkBarcode.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkBarcode);
        }


        AppLinkEntry appLinkOffers = new AppLinkEntry
        {
            Title = $"Wochenprospekt",
            Description = $"Entdecke tolle Angebote in unserem aktuellen Wochenprospekt!",
            AppLinkUri = new Uri($"https://www.renbetro.example/markt/wochenprospekte/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkOffers.KeyValues.Add("contentType", "OFFERS");
        appLinkOffers.KeyValues.Add("appName", AppName);
        appLinkOffers.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("Offers", appLinkOffers.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkOffers);
        }



        AppLinkEntry appLinkWhatsAppOffers = new AppLinkEntry
        {
            Title = $"Wochenprospekt über WhatsApp",
            Description = $"Entdecke tolle Angebote in unserem aktuellen Wochenprospekt!",
            AppLinkUri = new Uri($"https://www.renbetro.example/markt/whatsapp-bk"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkWhatsAppOffers.KeyValues.Add("contentType", "OFFERS");
        appLinkWhatsAppOffers.KeyValues.Add("appName", AppName);
        appLinkWhatsAppOffers.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("whatsAppOffers", appLinkWhatsAppOffers.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkWhatsAppOffers);
        }


        AppLinkEntry appLinkCoupons = new AppLinkEntry
        {
            Title = $"Meine Coupons",
            Description = $"Unsere Coupons! Einfach aktivieren und im Marktplus Markt einlösen.",
            AppLinkUri = new Uri($"https://www.renbetro.example/coupons/"),
            IsLinkActive = false,
            Thumbnail = ImageSource.FromResource("renbetro.Resources.Raw.real_app_logo.png", _assembly)
        };
        appLinkCoupons.KeyValues.Add("contentType", "COUPONS");
        appLinkCoupons.KeyValues.Add("appName", AppName);
        appLinkCoupons.KeyValues.Add("companyName", "Marktplus GmbH");
        _serviceManager.RegisterDeeplinkUri("Coupons", appLinkCoupons.AppLinkUri.ToString());
        if (testing == 1)
        {
            Microsoft.Maui.Controls.Application.Current.AppLinks
                .RegisterLink(appLinkCoupons);
        }
    }

    protected override void OnAppLinkRequestReceived(Uri uri)
    {
        string methodFullName = $"{this}.{nameof(OnAppLinkRequestReceived)}";
        base.OnAppLinkRequestReceived(uri);

        Track.Event(methodFullName,
                     $"DeepLink received: {uri.ToString()}");

        if (uri.ToString().StartsWith("real://"))
        {
            _serviceManager.OpenDeeplinkUri(uri.ToString());
        }
        else
        {
            _serviceManager.ProcessDeeplink(uri.ToString());
        }
    }

    void OnAppLifecycleEventAppLink(AppLifecycleEventAppLink obj)
    {
        if (obj != null && obj.Uri != null)
        {
            OnAppLinkRequestReceived(obj.Uri);
        }
    }

    void OnTrackingTransparencyPermissionEvent(TrackingTransparencyPermissionEvent obj)
    {
        string methodFullName = $"{this}.{nameof(OnTrackingTransparencyPermissionEvent)}";
        try
        {
            if (obj is null)
                return;

            _storageService.SetTrackingSate(true);
            if (obj.Permission == CrossATTStatus.Denied ||
                obj.Permission == CrossATTStatus.NotDetermined)
            {
                Real.AppAnalytics.Analytics.Instance.Init(Guid.NewGuid().ToString());
            }
            else if (obj.Permission == CrossATTStatus.Restricted)
            {
                Real.AppAnalytics.Analytics.Instance.Init(Guid.NewGuid().ToString());
            }
            else if (obj.Permission == CrossATTStatus.Authorized)
            {
                string IdfA = DeviceIdentifierHelper.GetIdentifier();
                Real.AppAnalytics.Analytics.Instance.Init(IdfA, true);
            }
        }
        catch (Exception exc)
        {
            Track.Exception(methodFullName, exc);
        }
    }

    private void OnAppLifecycleEventStartupComplete(AppLifecycleEventStartupComplete obj)
    {
        string methodFullName = $"{this}.{nameof(OnAppLifecycleEventStartupComplete)}";
        try
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS
                && DeviceInfo.Version.Major >= 14)
            {
                this.Dispatcher.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
                {
                    TrackingTransparencyHelper.CheckTrackingPermission();
                    return false;
                });
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                this.Dispatcher.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
                {
                    TrackingTransparencyHelper.CheckTrackingPermission();
                    return false;
                });
            }
        }
        catch (Exception exc)
        {
            Track.Exception(methodFullName, exc);
        }
    }
}
