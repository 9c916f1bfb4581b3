/*
 * Declares the feed items, the request call and the completion handler that FeedApiService
 * subscribes.
 */
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.FeedApi;

public interface IFeedApiService
{
    List<FeedItem> FeedItemsList { get; }

    void GetFeed();

    void OnFeedApiRequestCompleted(object sender, FeedEventArgs e);
}
