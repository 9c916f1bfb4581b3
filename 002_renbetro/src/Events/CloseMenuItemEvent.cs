/*
 * Asks for the open menu item to close. It carries no data except the main-thread flag.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class CloseMenuItemEvent : IMessage
{
	public CloseMenuItemEvent(bool main)
	{
		IsOnMainThread = main;
	}

    public bool IsOnMainThread { get; set; }

}
