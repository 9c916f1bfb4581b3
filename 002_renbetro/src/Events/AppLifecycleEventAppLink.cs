/*
 * Carries the URI of an app link that the app received, plus the main-thread flag.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class AppLifecycleEventAppLink : IMessage {

    public AppLifecycleEventAppLink(Uri uri, bool main)
    {
        Uri = uri;
        IsOnMainThread = main;
    }


    public Uri Uri  { get; set; }
    public bool IsOnMainThread { get; set; }

}
