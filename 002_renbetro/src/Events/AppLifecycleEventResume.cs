/*
 * Lifecycle message for resuming the app. It adds no members to its base.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class AppLifecycleEventResume : AppLifecycleEventStart {

    public AppLifecycleEventResume(string operation, bool main = false): base(operation, main) {
    }
}
