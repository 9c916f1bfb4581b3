/*
 * Signals that a store catalog was received. It carries only the main-thread flag.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class StoreCatalogReceivedEvent : IMessage {

	public StoreCatalogReceivedEvent(bool main)
	{
		IsOnMainThread = main;
	}

	public bool IsOnMainThread { get; set; }

}
