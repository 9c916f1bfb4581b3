/*
 * Fetches advertisements for the user's selected store and keeps the replies by position. The
 * constructor subscribes to language-loaded messages and to the backend's advertisement completion
 * event, then requests ads right away. Each reply is wrapped in an Advertisements object, stored
 * in the storage service's offer or payback slot according to its position, and announced on the
 * message bus. A language reload repeats the request so the ads follow the new culture. Errors in
 * each step are logged through Track.Exception rather than thrown.
 */
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using EventBus.Maui.Interfaces;
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.AdvertisementApi.Models;
using renbetro.Services.Storage;

namespace renbetro.Services.AdvertisementApi;

public class AdsApiService : IAdsApiService
{
    private IStorageService _storageService;
    private AdsApiInterface _adsApi;
    private Advertisements? currentAdvertisements { get; set; }
    /// <summary>
    /// Handle for the language-loaded subscription.
    /// </summary>
    private ISubscription<LanguageResourcesLoadedEvent> LangResourceLoadedSub;

    public AdsApiService(IStorageService storageService, AdsApiInterface adsApi)
    {
        _storageService = storageService;
        _adsApi = adsApi;

        LangResourceLoadedSub =
            MessageBus.Instance.Subscribe<LanguageResourcesLoadedEvent>(OnLanguageResourcesLoaded);
        
        ApiEvents.Instance.Advertisements.RequestComplete += OnAddReceived;
        
        // Replies do not come back from this call; they arrive later through OnAddReceived.
        GetAds();
    }

    public void GetAds()
    {
        var tag = $"{this}.{nameof(GetAds)}";
        try
        {
            // A null culture falls back to "de". English sends the full culture name, so "en-GB"
            // stays "en-GB". Any other language sends only the two-letter code, so "fr-FR" becomes
            // "fr".
            string Lang = "";
            if (_storageService.CurrentCulture == null)
            {
                Lang = "de";
            }else if (_storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en"))
            {
                Lang = _storageService.CurrentCulture.Name;
            }
            else
            {
                Lang = _storageService.CurrentCulture.TwoLetterISOLanguageName;
            }
            // Two requests for the store's Bkz, one per position. OnAddReceived matches each reply
            // back by its Position. A missing store throws here and is caught below.
            _adsApi.GetAdsForPosition(_storageService.MyStore.Bkz, "offers", Lang, Microsoft.Maui.ApplicationModel.AppInfo.PackageName);
            _adsApi.GetAdsForPosition(_storageService.MyStore.Bkz, "payback", Lang, Microsoft.Maui.ApplicationModel.AppInfo.PackageName);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
    
    private void OnAddReceived(object? sender, AdEventArgs e)
    {
        var tag = $"{this}.OnFeedApiRequestCompleted";
        try
        {
            // A new object is built for every reply. Items refers to the event's list rather than
            // a copy of it.
            currentAdvertisements = new Advertisements()
            {
                Bkz = e.Bkz,
                Position = e.Position,
                Items = e.Items,
                IsSuccess = e.IsSuccess,
                Message = e.Message
            };

            // Replies with any other position, or with no position, are not stored but are still
            // published below.
            if (currentAdvertisements != null && currentAdvertisements.Position != null && currentAdvertisements.Position.Equals("offers"))
            {
                _storageService.CurrentOfferAdvertisements = currentAdvertisements;
            }else if (currentAdvertisements != null && currentAdvertisements.Position != null && currentAdvertisements.Position.Equals("payback"))
            {
                _storageService.CurrentPaybackAdvertisements = currentAdvertisements;
            }
            
            Console.WriteLine(e.Message);
            
            // The flag is true for every reply, including replies whose IsSuccess is false.
            MessageBus.Instance.Publish(new AdsReceivedEvent(e, true));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Repeats the request so that GetAds computes its language code from the newly loaded culture.
    /// </summary>
    private void OnLanguageResourcesLoaded(LanguageResourcesLoadedEvent e)
    {
        var tag = $"{this}.{nameof(OnLanguageResourcesLoaded)}";
        try
        {
            GetAds();
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
