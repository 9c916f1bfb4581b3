/*
 * Delivers the loaded current catalog object to subscribers.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.WeeklyOffers.Models;

namespace renbetro.Events;

public class CurrentCatalogLoadedEvent : IMessage {
	
	public CurrentCatalogLoadedEvent(Catalog catalog, bool main)
    {
        Catalog = catalog;
        IsOnMainThread = main;
    }

    public Catalog Catalog { get; set; }
	public bool IsOnMainThread { get; set; }

}
