/*
 * Announces that navigation reached the given target string.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class NavigatedEvent : IMessage
{

	public NavigatedEvent(string target, bool mainThread = false)
    {
        Target = target;
        IsOnMainThread = mainThread;
    }

	public string Target { get; set; }
	public bool IsOnMainThread { get; set; }

}
