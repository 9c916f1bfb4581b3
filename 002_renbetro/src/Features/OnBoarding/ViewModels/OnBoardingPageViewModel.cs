/*
 * Finds stores for the onboarding page by device position, by a radius around a given location, by
 * typed place text, or with no filter, and puts the result in Stores. Before each store request,
 * the view model subscribes OnStoresReceived to StoresReceivedEvent on the message bus. The first
 * delivery removes that subscription, so one subscription serves one reply. CurrentLocation is
 * shared state: RequestLocation, GetStoresViaLocation or geocoding of the search text sets it, and
 * it is the origin for each store's distance. Exceptions are logged through Track and not
 * rethrown.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using EventBus.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using renbetro.Base;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Services.Manager;
using renbetro.Services.StoreInfo;
using renbetro.Services.StoreInfo.Models;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Globalization;
using Microsoft.Maui.Controls.Compatibility;
using Application = Microsoft.Maui.Controls.Application;
using SearchBar = Microsoft.Maui.Controls.SearchBar;
using Microsoft.Maui.ApplicationModel.Communication;
using EventBus.Maui.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using MessageBus = EventBus.Maui.MessageBus;

namespace renbetro.Features.OnBoarding.ViewModels
{
    public partial class OnBoardingPageViewModel : ViewModelBase
    {       

        #region Properties
        
        /// <summary>
        /// OnStoresReceived replaces this collection outright rather than editing it.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<Store> stores;

        /// <summary>
        /// Holds the first store of the latest result, or null when that result is empty.
        /// </summary>
        [ObservableProperty]
        private Store firstStore;

        [ObservableProperty]
        private bool expanderExpanded = false;

        /// <summary>
        /// Origin for the distances. It keeps its previous value whenever a search cannot geocode
        /// the text.
        /// </summary>
        [ObservableProperty]
        private Location currentLocation;
        #endregion

        #region Fields
        private IServiceManager _serviceManager;
        private IStoreSearchService _storeSearchService;
        /// <summary>
        /// Set by the pressed-search command so that the next unfocus event skips its own search
        /// once. That unfocus event clears it again.
        /// </summary>
        private bool isSearchRunning;
        #endregion

        #region LocationCheck

        /// <summary>
        /// Asks the service manager on every read. The value is not cached and raises no change
        /// notification.
        /// </summary>
        public bool IsLocationConsentValid {
            get {
                return _serviceManager.IsLocationConsentValid();
            }
        }
        #endregion

        #region SubscribeTokens

        /// <summary>
        /// Keeps only the most recent subscription token. OnStoresReceived passes it back to
        /// UnSubscribe.
        /// </summary>
        ISubscription<StoresReceivedEvent> StoresReceivedSub { get; set; }

        #endregion

        public OnBoardingPageViewModel(IServiceManager serviceManager, IStoreSearchService storeSearchService)
        {
            string tag = $"{this}.ctor";
            try
            {
                _serviceManager = serviceManager;
                _storeSearchService = storeSearchService;
                Initialize();

            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        private void Initialize()
        {
            string tag = $"{this}.Initialize";
            try
            {
                Stores = new ObservableCollection<Store>();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public async Task<Location> RequestLocation()
        {
            string tag = $"{this}.RequestLocation";
            try
            {
                // The status is only checked, never requested. Disabled and Denied are turned into
                // exceptions so that they reach the catch blocks that publish
                // LocationRequestFailedEvent. Any other status goes on to the location request.
                var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                if (status == PermissionStatus.Disabled) throw new FeatureNotEnabledException("Feature is not enabled");
                if (status == PermissionStatus.Denied) throw new PermissionException("Permission not given");

                // Uses medium accuracy with a three-second timeout. Whatever comes back, including
                // null, becomes CurrentLocation.
                CurrentLocation = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(3)));
                return CurrentLocation;
            }

            catch (FeatureNotSupportedException fnsEx)
            {
                // The three location exceptions each publish the failure event and log a warning.
                // Any other exception is only logged. Every path except success returns null.
                MessageBus.Instance.Publish(new LocationRequestFailedEvent(fnsEx, true));
                Track.Warning(tag, fnsEx.Message);
            }

            catch (FeatureNotEnabledException fneEx)
            {
                MessageBus.Instance.Publish(new LocationRequestFailedEvent(fneEx, true));
                Track.Warning(tag, fneEx.Message);
            }

            catch (PermissionException pEx)
            {
                MessageBus.Instance.Publish(new LocationRequestFailedEvent(pEx, true));
                Track.Warning(tag, pEx.Message);
            }

            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }

            return null;
        }

        public void GetStoresNearMe()
        {
            string tag = $"{this}.GetStoresNearMe";
            try
            {
                // Without a known location nothing happens, and no subscription is made. The
                // radius is fixed at 1000.
                if (CurrentLocation != null)
                {
                    StoresReceivedSub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(OnStoresReceived);
                    _storeSearchService.GetStoresNearMe(CurrentLocation.Latitude, CurrentLocation.Longitude, 1000);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void getAllStores()
        {
            string tag = $"{this}.getAllStores";
            try
            {
                // No location is passed. Distances are filled in only if CurrentLocation was
                // already set.
                StoresReceivedSub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(OnStoresReceived);
                _storeSearchService.GetAllStores();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void GetStoresViaLocation(Location location,int radius)
        {
            string tag = $"{this}.GetStoresViaLocation";
            try
            {
                StoresReceivedSub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(OnStoresReceived);
                // The location is stored before the request so that OnStoresReceived measures
                // distances from it.
                CurrentLocation = location;
                _storeSearchService.GetStoresNearMe(location.Latitude, location.Longitude, radius);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void OnStoresReceived(StoresReceivedEvent storesReceived)
        {
            string tag = $"{this}.OnStoresReceived";
            try
            {
                // Unsubscribing comes first, so later events of this type no longer reach this
                // handler, even when this event is null.
                MessageBus.Instance.UnSubscribe(StoresReceivedSub);

                if (storesReceived == null)
                    return;

                var stores = storesReceived.Stores;

                foreach (var store in stores)
                {
                    if (CurrentLocation != null)
                    {
                        // Store coordinates are strings parsed with the invariant culture, so
                        // "52.52" reads as 52.52 whatever the device locale. A value that cannot
                        // be parsed throws and ends the loop, and Stores keeps its old collection.
                        var storelocation = new Location(double.Parse(store.Latitude, CultureInfo.InvariantCulture), double.Parse(store.Longitude, CultureInfo.InvariantCulture));
                        // The distance is rounded to two decimals, so 3.14159 km is stored as
                        // 3.14.
                        store.Distance = Math.Round(CurrentLocation.CalculateDistance(storelocation, DistanceUnits.Kilometers), 2);
                    }

                    // Localized texts come from the application resources. Only the first key is
                    // checked, so the other two are expected to be present with it. Without that
                    // key, fixed German texts are used.
                    if (Application.Current.Resources.Any() && Application.Current.Resources.ContainsKey("ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"))
                    {
                        store.SetCurrentDayOpeningHours((string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillText"],
                            (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText"],
                            (string)Application.Current.Resources["ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText"]);
                    }
                    else
                    {
                        store.SetCurrentDayOpeningHours("Heute bis", "Uhr geöffnet", "Heute geschlossen");
                    }
                }

                Stores = new ObservableCollection<Store>();

                // Stores now refers to the event's own collection, and FirstStore is taken from
                // it.
                Stores = stores;

                FirstStore = Stores.FirstOrDefault();

                OnPropertyChanged(nameof(Stores));
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        #region Commands
        /// <summary>
        /// Each read of this property creates a new Command.
        /// </summary>
        public ICommand SearchButtonUnfocusedCommand => new Command<EventParameterObject>((eventParameterObject) => SearchButtonUnfocusedCommandAction(eventParameterObject));

        private async void SearchButtonUnfocusedCommandAction(EventParameterObject eventParameterObject)
        {
            string tag = $"{this}.SearchButtonUnfocusedCommandAction";
            try
            {
                // A search started by the pressed command is normally followed by an unfocus
                // event. That event only clears the flag here, so the same text is not searched
                // twice. If no unfocus follows, the next unrelated unfocus is skipped instead.
                if (isSearchRunning)
                {
                    isSearchRunning = false;
                    return;
                }
                if (!(eventParameterObject.Sender is SearchBar searchBar)) return;

                var text = searchBar.Text;

                if (string.IsNullOrEmpty(text)) return;

                StoresReceivedSub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(OnStoresReceived);

                // ", Germany" is appended for geocoding, so "Berlin" is looked up as "Berlin,
                // Germany". The store service gets the raw text.
                var locations = await Geocoding.GetLocationsAsync(text + ", Germany");

                if (locations != null && locations.Count() > 0)
                {
                    CurrentLocation = locations.First();
                }

                // This path calls the service even when geocoding found nothing. The distances
                // then use the previous CurrentLocation.
                _storeSearchService.GetStoresNearMe(text, 1000);

            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public ICommand SearchButtonPressedCommand => new Command<string>((text) => SearchButtonPressedCommandAction(text));

        public async void SearchButtonPressedCommandAction(string text)
        {
            string tag = $"{this}.SearchButtonPressedCommandAction";
            try
            {
                isSearchRunning = true;
                // The flag is set before the empty check, so an empty submit still makes the next
                // unfocus event skip its search.
                if (string.IsNullOrEmpty(text)) return;

                StoresReceivedSub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(OnStoresReceived);

                var locations = await Geocoding.GetLocationsAsync(text + ", Germany");

                // The service is called only when geocoding finds a place. Otherwise an empty
                // result is fed straight into OnStoresReceived, which removes the subscription and
                // empties the list.
                if (locations != null && locations.Count() > 0)
                {
                    _storeSearchService.GetStoresNearMe(text, 1000);
                    CurrentLocation = locations.FirstOrDefault();
                }
                else
                {
                    OnStoresReceived(new StoresReceivedEvent("", new ObservableCollection<Store>()));
                }

                // The keyboard is hidden only on this path. An empty text returns before reaching
                // it.
                KeyboardHelper.HideKeyboard();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        #endregion
        
    }
}
