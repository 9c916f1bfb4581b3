/*
 * Announces the page number selected in a catalog and whether to go back.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;


/// <summary>
/// Event notifying of a page selection in a catalog
/// </summary>
public class CatalogPageSelectedEvent : IMessage
{

	/// <summary>
	/// IsToGoBack is set to false for callers that only select a page.
	/// </summary>
	public CatalogPageSelectedEvent(int pageNumber, bool main)
    {
        PageNumber = pageNumber;
        IsToGoBack = false;
        IsOnMainThread = main;
    }

    public CatalogPageSelectedEvent(int pageNumber, bool goBack, bool main)
    {
        PageNumber = pageNumber;
        IsToGoBack = goBack;
        IsOnMainThread = main;
    }


    public int PageNumber { get; set; }
	public bool IsToGoBack { get; set; }
	public bool IsOnMainThread { get; set; }

}
