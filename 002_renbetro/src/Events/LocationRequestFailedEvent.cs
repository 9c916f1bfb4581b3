/*
 * Reports a failed location request, carrying the exception that caused it.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;


public class LocationRequestFailedEvent : IMessage {

    public LocationRequestFailedEvent(Exception ex, bool main)
    {
        exception = ex;
        IsOnMainThread = main;
    }


    public Exception exception { get; set; }
    public bool IsOnMainThread { get; set; }

}
