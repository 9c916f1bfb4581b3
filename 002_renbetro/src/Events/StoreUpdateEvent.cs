/*
 * Reports an update to a store: its description, its Bkz code, and whether it is closed or not
 * advertising.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class StoreUpdateEvent : IMessage
{

	/// <summary>
	/// The parameters arrive as description, Bkz, closed, not-advertising, then main. Argument
	/// order matters, because the two bools sit next to each other.
	/// </summary>
	public StoreUpdateEvent(string desc, string bkz, bool closed, bool notadvertising, bool main = false)
    {
        Description = desc;
        IsOnMainThread = main;
        Bkz = bkz;
        IsClosed = closed;
        IsNotAdvertising = notadvertising;
    }

	public string Description { get; set; }
	public string Bkz { get; set; }
	public bool IsClosed { get; set; }
	public bool IsNotAdvertising { get; set; }
	public bool IsOnMainThread { get; set; }

}
