using EventBus.Maui.Interfaces;

namespace renbetro.Events;

/// <summary>
/// Event fired when the resources has been provided.
/// </summary>
public class LanguageResourcesLoadedEvent : IMessage {

    /// <summary>
    /// No payload; the event type itself reports that resources are loaded.
    /// </summary>
    public LanguageResourcesLoadedEvent(bool mainThread)
    {
        IsOnMainThread = mainThread;
    }
    public bool IsOnMainThread { get; set; }

}
