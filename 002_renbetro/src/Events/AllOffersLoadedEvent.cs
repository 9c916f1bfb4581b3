/*
 * Delivers every loaded offer product as a list. The main-thread flag is false unless the caller
 * passes true.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.WeeklyOffers.Models;

namespace renbetro.Events;

public class AllOffersLoadedEvent : IMessage
{

	public AllOffersLoadedEvent(List<Product> allOffers, bool main = false)
    {
        AllOffers = allOffers;
        IsOnMainThread = main;
    }

    public List<Product> AllOffers { get; set; }
	public bool IsOnMainThread { get; set; }

}
