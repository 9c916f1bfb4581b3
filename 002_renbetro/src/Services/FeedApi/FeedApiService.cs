/*
 * Requests the translated news feed for the saved store and keeps the latest items. GetFeed only
 * fires the request. The answer arrives through the shared Feed RequestComplete event, which the
 * constructor subscribes to. It is accepted only when it succeeded and its Bkz matches the current
 * store; a FeedItemsUpdatedEvent then tells listeners to read FeedItemsList.
 */
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.Storage;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.FeedApi;

/// <summary>
/// The news feed of my store, in the app's language.
/// </summary>
public class FeedApiService : IFeedApiService
{
    private IStorageService _storageService;
    private FeedApiInterface _feedApi;

    public List<FeedItem> FeedItemsList { get; private set; }

    public FeedApiService(IStorageService storageService, FeedApiInterface feedApi)
    {
        _storageService = storageService;
        _feedApi = feedApi;

        ApiEvents.Instance.Feed.RequestComplete += OnFeedApiRequestCompleted;
    }

    public void GetFeed()
    {
        var tag = $"{this}.{nameof(GetFeed)}";
        try
        {
            if (_storageService.MyStore == null)
            {
                return;
            }

            string lang = "de";
            if (_storageService.CurrentCulture != null)
            {
                // English sends the full culture name, e.g. en-GB, while other languages send only
                // the two-letter code, e.g. pl. Without a culture the request uses de.
                lang = _storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en") ? _storageService.CurrentCulture.Name : _storageService.CurrentCulture.TwoLetterISOLanguageName;
            }

            _feedApi.GetFeedTranslated(_storageService.MyStore.Bkz, DateTime.Now, DateTime.Now, lang);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    public void OnFeedApiRequestCompleted(object sender, FeedEventArgs e)
    {
        var tag = $"{this}.{nameof(OnFeedApiRequestCompleted)}";
        try
        {
            // An answer for a store chosen earlier fails the Bkz comparison and is only logged.
            if (e == null || !e.IsSuccess || _storageService.MyStore == null || e.Bkz != _storageService.MyStore.Bkz)
            {
                Track.Info(tag, e?.Message);
                return;
            }

            // A successful answer without items still replaces the list, with an empty one.
            FeedItemsList = e.Items ?? new List<FeedItem>();
            MessageBus.Instance.Publish(new FeedItemsUpdatedEvent(false));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
