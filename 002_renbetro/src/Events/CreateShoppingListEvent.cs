/*
 * Requests that a new shopping list be created. It carries only the main-thread flag.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class CreateShoppingListEvent : IMessage
{

	public CreateShoppingListEvent(bool main)
	{
		IsOnMainThread = main;
	}

	public bool IsOnMainThread { get; set; }
}
