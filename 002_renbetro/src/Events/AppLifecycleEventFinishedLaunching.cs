namespace renbetro.Events;

public class AppLifecycleEventFinishedLaunching : AppLifecycleEventStart {
    public AppLifecycleEventFinishedLaunching(string operation, bool main): base(operation, main) {
    }
}
