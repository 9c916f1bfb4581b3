using EventBus.Maui.Interfaces;

namespace renbetro.Events;

/// <summary>
/// Event notifying of feeditems changes.
/// </summary>
public class FeedItemsUpdatedEvent : IMessage {
    /// <summary>
    /// Names no items; it says only that some feed items changed.
    /// </summary>
    public FeedItemsUpdatedEvent(bool mainThread)
    {
        IsOnMainThread = mainThread;
    }
    public bool IsOnMainThread { get; set; }

}
