/*
 * Handles a tap on a store card whose BindingContext is a Store: saves the store, records it as
 * the initial store on first app launch, and logs a StoreSelected analytics event with its Bkz.
 * During onboarding, when the main page is not the CustomerAppShell, it shows a loading dialog and
 * subscribes to FeedItemsUpdatedEvent. The main page is switched to the shell only when that event
 * arrives. Otherwise it unwinds the shell's navigation and modal stacks. Any failure falls back to
 * showing the CustomerAppShell.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Controls.UserDialogs.Maui;
using EventBus.Maui;
using renbetro.Resources.Strings;
using renbetro.Services.Identity;
using renbetro.Services.Manager;
using renbetro.Customer;
using renbetro.Events;
using renbetro.Services.StoreInfo.Models;
using Microsoft.Maui.ApplicationModel;
using renbetro.Services.Storage;
using EventBus.Maui.Interfaces;

namespace renbetro.Features.OnBoarding.Views;

public partial class StoreCardView : ContentView
{
    readonly IAppUserService _appUserService;
    readonly IServiceManager _serviceManager;
    readonly IStorageService _storageService;

    /// <summary>
    /// Assigned on each onboarding tap and released by the handler when the first event arrives.
    /// </summary>
    ISubscription<FeedItemsUpdatedEvent> FeedItemsUpdatedEventSubscription;
    IHudDialog _loadingDialog;

    public StoreCardView()
	{
		_appUserService = Ioc.Default.GetService<IAppUserService>();
        _serviceManager = Ioc.Default.GetService<IServiceManager>();
        _storageService = Ioc.Default.GetService<IStorageService>();
        InitializeComponent();
    }

    public async void OnStoreCardTapped(object sender, EventArgs e)
    {

        string tag = $"{this}.OnStoreCardTapped";

        try
        {
            // A main page other than the customer shell means the user is still onboarding.
            if (Application.Current.MainPage.GetType() != typeof(CustomerAppShell))
            {
                // The dialog stays open until OnFeedItemsUpdatedEventReceived disposes it.
                _loadingDialog = Ioc.Default.GetService<IUserDialogs>().Loading("Wird geladen ...");

                // The subscription is made before the store is saved, so the shell swap waits for
                // the next feed update.
                FeedItemsUpdatedEventSubscription = MessageBus.Instance.Subscribe<FeedItemsUpdatedEvent>(OnFeedItemsUpdatedEventReceived);

                _storageService.SaveMyStore((Store)BindingContext);
                HandleFirstStoreSelectedEvent((Store)BindingContext);

                _serviceManager.SetOnBoardingComplete();
            }
            else
            {
                _storageService.SaveMyStore((Store)BindingContext);
                HandleFirstStoreSelectedEvent((Store)BindingContext);

                try
                {
                    Real.AppAnalytics.Analytics.Instance.OnNavigateTo("DashboardPage");
                    await Shell.Current.Navigation.PopToRootAsync();
                    // PopToRootAsync leaves modal pages in place, so they are popped one by one
                    // until none remain.
                    while (Shell.Current.Navigation.ModalStack.Count > 0)
                        await Shell.Current.Navigation.PopModalAsync();
                }
                catch (Exception ex)
                {
                    Track.Exception(tag, ex);
                }
            }

            if (BindingContext != null)
            {
                var store = (Store)BindingContext;

                var parameters = new Dictionary<string, string>() { [CustomEventProperties.StoreBKZ] = store.Bkz };

                Real.AppAnalytics.Analytics.Instance.OnCustomEvent(CustomEvents.StoreSelected, parameters);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);

            // The fallback keeps the user from being stuck on the onboarding page after an error.
            Application.Current.MainPage = Ioc.Default.GetService<CustomerAppShell>();
        }
    }

    void HandleFirstStoreSelectedEvent(Store store)
    {
        string tag = $"{this}.HandleFirstStoreSelectedEvent";

        try
        {
            // Only the first store picked on the first launch ever is recorded; later picks just
            // update the saved store.
            if (store is null || !VersionTracking.IsFirstLaunchEver)
            {
                return;
            }

            _storageService.LocalDrive.SaveGeneralItem(CustomEvents.InitialStoreSelected, DateTime.Now.Ticks.ToString());

            if (_appUserService.Data is not null)
            {
                _appUserService.Data.StoreBkz = store.Bkz;

                _appUserService.SaveChanges();
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    void OnFeedItemsUpdatedEventReceived(FeedItemsUpdatedEvent e)
    {
        string tag = $"{this}.OnFeedItemsUpdatedEventReceived";

        try
        {
            // Unsubscribing first keeps later feed updates from replacing the main page again.
            MessageBus.Instance.UnSubscribe(FeedItemsUpdatedEventSubscription);

            // The dialog disposal and the MainPage change are marshalled to the UI thread, since
            // the event may be raised elsewhere.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _loadingDialog?.Dispose();

                Application.Current.MainPage = Ioc.Default.GetService<CustomerAppShell>();
            });
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
