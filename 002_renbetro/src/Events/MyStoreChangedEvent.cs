using EventBus.Maui.Interfaces;
using renbetro.Services.StoreInfo.Models;

namespace renbetro.Events;

/// <summary>
/// Event notifying of a change of the associated store.
/// </summary>
public class MyStoreChangedEvent : IMessage {

    /// <summary>
    /// Unlike MyStoreLoadedEvent, main has no default, so every caller must choose it.
    /// </summary>
    public MyStoreChangedEvent(Store store, bool main)
    {
        Store = store;
        IsOnMainThread = main;
    }
     
    public Store Store { get; set; }
    public bool IsOnMainThread { get; set; }

}
