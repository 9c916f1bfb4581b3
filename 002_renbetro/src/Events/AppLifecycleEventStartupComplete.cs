/*
 * Lifecycle message for completed startup. It adds no members to its base.
 */
namespace renbetro.Events;

public class AppLifecycleEventStartupComplete : AppLifecycleEventStart {
    public AppLifecycleEventStartupComplete(string operation, bool main = false): base(operation, main) {
    }
}
