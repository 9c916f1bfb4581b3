/*
 * Requests backward navigation, with an optional query string.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class NavigateBackEvent : IMessage
{

	public NavigateBackEvent(string query, bool main)
    {
        Query = query;
        IsOnMainThread = main;
    }

	/// <summary>
	/// Declared as nullable even though the constructor parameter is not, so subscribers should
	/// allow null here.
	/// </summary>
	public string? Query { get; set; }
	public bool IsOnMainThread { get; set; }
}
