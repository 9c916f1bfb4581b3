/*
 * Delivers the complete list of offer categories once they are loaded, along with the main-thread
 * flag.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.WeeklyOffers.Models;

namespace renbetro.Events;

public class AllOffersCategoriesLoadedEvent : IMessage
{

	public AllOffersCategoriesLoadedEvent(List<Category> allCategories, bool main)
    {
        AllCategories = allCategories;
        IsOnMainThread = main;
    }

	public List<Category> AllCategories { get; set; }
	public bool IsOnMainThread { get; set; }

}
