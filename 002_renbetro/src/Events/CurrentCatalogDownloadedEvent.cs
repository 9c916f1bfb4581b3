/*
 * Signals that the current catalog has finished downloading. It carries no catalog data.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class CurrentCatalogDownloadedEvent : IMessage
{

	public CurrentCatalogDownloadedEvent(bool main)
    {
        IsOnMainThread = main;
    }

	public bool IsOnMainThread { get; set; }

}
