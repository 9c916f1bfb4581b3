/*
 * Asks for a tracking transparency check. It carries only the main-thread flag.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class TrackingTransparencyCheckEvent : IMessage
{

	public TrackingTransparencyCheckEvent(bool main)
	{
		IsOnMainThread = main;
	}

	public bool IsOnMainThread { get; set; }
}
