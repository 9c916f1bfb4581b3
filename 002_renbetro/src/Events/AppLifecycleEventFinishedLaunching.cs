/*
 * Lifecycle message for the end of launching. It adds no members, so only its type tells it apart
 * from its base.
 */
namespace renbetro.Events;

public class AppLifecycleEventFinishedLaunching : AppLifecycleEventStart {
    public AppLifecycleEventFinishedLaunching(string operation, bool main = false): base(operation, main) {
    }
}
