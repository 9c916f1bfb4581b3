/*
 * Shows the chosen store's name, street, location and today's opening-hours text in a flyout, and
 * keeps that text current through message-bus events. The constructor and each event handler
 * follow the same steps: pick the three opening-hours phrases from application resources or
 * built-in fallback strings, pass them to the store's SetCurrentDayOpeningHours, then call
 * UpdateLabels to copy the store's fields onto the labels on the UI thread. Store changes, app
 * resume and loaded language resources each trigger that refresh. All of them share the _myStore
 * field, which UpdateLabels reads.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Events;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo.Models;

namespace renbetro.Customer.StoreDetail.Views;

public partial class FlyoutStoreInfoView : ContentView
{
    /// <summary>
    /// Store whose data the labels show; null until storage or a store-change event supplies one.
    /// </summary>
    private Store? _myStore;
    /// <summary>
    /// Handles returned by the bus subscriptions; only this one is set in every case, the other two
    /// stay null when the constructor finds no stored store.
    /// </summary>
    private ISubscription<MyStoreChangedEvent>? MyStoreChangedSub;
    private ISubscription<AppLifecycleEventResume>? ResumeSub;
    private ISubscription<LanguageResourcesLoadedEvent>? LangResourcesLoadedSub;

    public FlyoutStoreInfoView()
    {
        InitializeComponent();

        _myStore = Ioc.Default.GetService<IStorageService>()!.MyStore;
        // Subscribed before the null check, so a store chosen later still reaches this view even
        // when none is stored yet.
        MyStoreChangedSub = MessageBus.Instance.Subscribe<MyStoreChangedEvent>(OnMyStoreChanged);
        // With no stored store the constructor stops here: labels keep their XAML values and the
        // resume and language subscriptions are never made.
        if (_myStore == null)
            return;

        // The presence of the open-till key decides between resource phrases and the fallback
        // strings; the same test is repeated in every handler below.
        if (Application.Current!.Resources.Any()
            && Application.Current.Resources.ContainsKey("ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"))
        {
            _myStore.SetCurrentDayOpeningHours(
                (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"],
                (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText"],
                (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText"]
            );
        }
        else
        {
            _myStore.SetCurrentDayOpeningHours(
                "Heute bis",
                "Uhr geöffnet",
                "Heute geschlossen"
            );
        }

        ResumeSub = MessageBus.Instance.Subscribe<AppLifecycleEventResume>(OnLaunchOrResume);

        LangResourcesLoadedSub = MessageBus.Instance.Subscribe<LanguageResourcesLoadedEvent>(OnLanguageResourcesLoaded);
        // Runs after SetCurrentDayOpeningHours so the store's CurrentDayOpeningHours text is
        // already built when the labels read it.
        UpdateLabels();
    }

    private void OnMyStoreChanged(MyStoreChangedEvent e)
    {
        var tag = $"{this}.OnMyStoreChanged";
        try
        {
            // Applies the new store once, five seconds after the event; the callback's false
            // return stops the timer after its first tick.
            Dispatcher.StartTimer(
                TimeSpan.FromSeconds(5), () =>
                {
                    // Exceptions thrown inside this lambda surface on the UI thread, so they need
                    // this inner catch; the outer try only covers scheduling the timer.
                    Dispatcher.Dispatch(() =>
                    {
                        try
                        {
                            // The event's store replaces the cached one; a null store would throw
                            // on the next call and be tracked, leaving the labels unchanged.
                            _myStore = e.Store;
                            if (Application.Current!.Resources.Any() && Application.Current.Resources.ContainsKey(
                                    "ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"))
                            {
                                _myStore.SetCurrentDayOpeningHours(
                                    (string)Application.Current.Resources[
                                        "ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"],
                                    (string)Application.Current.Resources[
                                        "ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText"],
                                    (string)Application.Current.Resources[
                                        "ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText"]
                                );
                            }
                            else
                            {
                                _myStore.SetCurrentDayOpeningHours(
                                    "Heute bis",
                                    "Uhr geöffnet",
                                    "Heute geschlossen");
                            }

                            UpdateLabels();
                        }
                        catch (Exception ex)
                        {
                            Track.Exception(tag, ex);
                        }
                    });
                    return false;
                }
            );
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    private void OnLaunchOrResume(AppLifecycleEventStart e)
    {
        var tag = $"{this}.OnLaunchOrResume";
        try
        {
            // Resume refreshes only when a store was already shown, then re-reads it from storage
            // so the day-dependent text is rebuilt from the current stored store.
            if (_myStore != null)
            {
                _myStore = Ioc.Default.GetService<IStorageService>()!.MyStore;
                if (Application.Current!.Resources.Any() && Application.Current.Resources.ContainsKey(
                        "ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"))
                {
                    _myStore.SetCurrentDayOpeningHours(
                        (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"],
                        (string)Application.Current.Resources[
                            "ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText"],
                        (string)Application.Current.Resources[
                            "ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText"]
                    );
                }
                else
                {
                    _myStore.SetCurrentDayOpeningHours(
                        "Heute bis",
                        "Uhr geöffnet",
                        "Heute geschlossen"
                    );
                }

                UpdateLabels();
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    private void UpdateLabels()
    {
        var tag = $"{this}.UpdateLabels";
        // Label updates are marshalled to the UI thread so any handler may call this; the try sits
        // inside the lambda because that is where label access happens.
        Dispatcher.Dispatch(() =>
        {
            try
            {
                // Every shown caller sets _myStore and calls SetCurrentDayOpeningHours on it
                // first, so a null store throws there and this line is not reached.
                StoreNameLabel.Text = _myStore!.NameLabel;
                StoreStreet.Text = _myStore!.Street;
                StoreLocationLabel.Text = _myStore!.LocationLabel;
                StoreCurrentDayOpeningHours.Text = _myStore!.CurrentDayOpeningHours;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        });
    }

    private void OnLanguageResourcesLoaded(LanguageResourcesLoadedEvent e)
    {
        var tag = $"{this}.OnLanguageResourcesLoaded";
        try
        {
            // Reapplies the phrases from newly loaded resources to the cached store without
            // reloading it from storage.
            if (_myStore != null)
            {
                if (Application.Current!.Resources.Any() && Application.Current.Resources.ContainsKey(
                        "ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"))
                {
                    _myStore.SetCurrentDayOpeningHours(
                        (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"],
                        (string)Application.Current.Resources[
                            "ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText"],
                        (string)Application.Current.Resources[
                            "ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText"]
                    );
                }
                else
                {
                    _myStore.SetCurrentDayOpeningHours(
                        "Heute bis",
                        "Uhr geöffnet",
                        "Heute geschlossen"
                    );
                }

                UpdateLabels();
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
