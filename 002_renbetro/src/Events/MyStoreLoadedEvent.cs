/*
 * Delivers the store loaded as the user's own store. The main-thread flag defaults to false.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.StoreInfo.Models;

namespace renbetro.Events;

public class MyStoreLoadedEvent : IMessage {
    
    public MyStoreLoadedEvent(Store store, bool main = false)
    {
        Store = store;
        IsOnMainThread = main;
    }
    
    public Store Store { get; set; }
    public bool IsOnMainThread { get; set; }
}
