/*
 * Lifecycle message for the app going to sleep. It adds no members to its base.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class AppLifecycleEventSleep : AppLifecycleEventStart {

    public AppLifecycleEventSleep(string operation, bool main = false): base(operation, main) {
    }
}
