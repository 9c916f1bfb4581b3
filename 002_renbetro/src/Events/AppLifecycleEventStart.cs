/*
 * Base lifecycle message holding an operation string and the main-thread flag. The
 * finished-launching, resume, sleep and startup-complete events all derive from it without adding
 * members.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class AppLifecycleEventStart : IMessage {


    public AppLifecycleEventStart(string operation, bool main = false)
    {
        Operation = operation;
        IsOnMainThread = main;
    }

    public string Operation { get; set; }
	public bool IsOnMainThread { get; set; }

}
